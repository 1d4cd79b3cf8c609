/*
 * An abstract base class that keeps a DataSet in an XML file, with its schema stored in the same
 * file. The constructor creates the folder if needed, then loads the existing file or calls the
 * subclass's createFile to build a new one. The record methods work only on the first table and
 * find rows by its primary key. After each change they commit the DataSet and rewrite the whole
 * file through WriteXml. File reads and writes go through one static lock and are retried before
 * the error is passed on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace HLUtilities
{
    public abstract class DatabaseXML
    {
        /// <summary>
        /// Static, so every instance of every subclass waits on this one lock, even when the
        /// instances use different files.
        /// </summary>
        public static object xmlLock = new object(); // shared lock for all XML file access

        private bool m_bValid;
        private string m_strLastError;
        protected string m_strFileXML = "";
        /// <summary>
        /// Set to null when construction fails or Close is called; the record methods use it
        /// without checking, so callers must test IsValid first.
        /// </summary>
        protected DataSet m_Dataset;

        /// <summary>
        /// Is XML database up and running?
        /// </summary>
        public bool IsValid { get { return m_bValid; } }

        /// <summary>
        /// Return last error that occured while XML database was called
        /// </summary>
        public string LastError { get { return m_strLastError; } }

        /// <summary>
        /// Open/create/check XML database
        /// </summary>
        /// <param name="strFileXML">Full file name of XML database</param>
        /// <param name="dbName">Name of database</param>
        public DatabaseXML(string strFileXML, string dbName)
        {
            try
            {
                m_strFileXML = strFileXML;
                m_Dataset = new DataSet(dbName);
                // Only a backslash counts as a folder separator: "C:\data\db.xml" creates
                // "C:\data", while a bare "db.xml" gives -1 and skips folder creation.
                int i = m_strFileXML.LastIndexOf('\\');
                if (i > -1)
                {
                    string path = m_strFileXML.Substring(0, i);
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                }
                if (File.Exists(m_strFileXML))
                {
                    m_bValid = ReadXml();           //Read existing database from XML file and link it to the dataset
                }
                else
                {
                    // createFile belongs to the subclass but runs inside this base constructor,
                    // before the subclass constructor body, so it cannot use fields that body
                    // sets.
                    m_bValid = createFile();        //Create new dataset with a rule for each type of data
                }
            }
            catch (Exception ex)
            { //something bad happened, can't create and read the dataset
                // Any exception from the path, folder or file steps ends here, so the constructor
                // itself never throws; check IsValid and LastError instead.
                m_bValid = false;
                m_strLastError = ex.Message;
                m_Dataset = null;
            }
        }

        /// <summary>
        /// Create file to be overwriten by inherited class
        /// </summary>
        /// <returns>True if XML file was created</returns>
        protected abstract bool createFile();

        /// <summary>
        /// Nothing is written here; changes are already on disk because every edit method rewrites
        /// the file.
        /// </summary>
        public void Close()
        {
            m_bValid = false;
            m_strLastError = "Database closed";
            m_Dataset = null;
        }

        public int ColumnCount(string strTableName)
        {
            return m_Dataset.Tables[strTableName].Columns.Count;
        }

        public object ReadColumnValue(object oRowIdValue, string strColumnName)
        {
            // Find needs the first table to have a primary key, and the value must match its key
            // columns; an unknown key throws instead of returning null.
            DataTable table = m_Dataset.Tables[0];
            DataRow dr = table.Rows.Find(oRowIdValue);
            if (dr == null)
            {
                throw new Exception("Record not found for " + oRowIdValue.ToString());
            }
            return dr[strColumnName];
        }

        public void WriteColumnValue(object oRowIdValue, string strColumnName, object oColumnValue)
        {
            WriteColumnValue(new object[] { oRowIdValue }, strColumnName, oColumnValue);
        }

        public void WriteColumnValue(object[] primaryKeyValue, string strColumnName, object oColumnValue)
        {
            DataTable table = m_Dataset.Tables[0];
            // Passing an array supports composite keys; a missing row with keys 5 and "A" reports
            // "Record not found for 5 + A".
            DataRow dr = table.Rows.Find(primaryKeyValue);
            if (dr == null)
            {
                string msg = "";
                for (int i = 0; i < primaryKeyValue.Length; i++)
                {
                    msg += primaryKeyValue[i].ToString();
                    if (i < primaryKeyValue.Length - 1) { msg += " + "; }
                }
                throw new Exception("Record not found for " + msg);
            }
            dr[strColumnName] = oColumnValue;
            m_Dataset.AcceptChanges();
            WriteXml();
        }

        public DataRow ReadRow(object oRowIdValue)
        {
            // Unlike ReadColumnValue, a missing key returns null here and nothing is thrown.
            DataTable table = m_Dataset.Tables[0];
            return table.Rows.Find(oRowIdValue);
        }

        public void SaveRow(DataRow rowData)
        {
            DataTable table = m_Dataset.Tables[0];
            // The key values are taken from rowData in the table's primary key order, and then
            // every table column is copied by name, so rowData must contain all of the table's
            // columns.
            object[] primaryKeyValue = new object[table.PrimaryKey.Length];
            for (int i = 0; i < table.PrimaryKey.Length; i++)
            {
                primaryKeyValue[i] = rowData[table.PrimaryKey[i].ColumnName];
            }
            DataRow dr = table.Rows.Find(primaryKeyValue);
            // No row with this key means an insert; otherwise the existing row is overwritten in
            // place.
            bool bAdd = (dr == null);
            if (bAdd)
            {
                dr = table.NewRow();
            }
            for (int i = 0; i < table.Columns.Count; i++)
            {
                DataColumn col = table.Columns[i];
                dr[col.ColumnName] = rowData[col.ColumnName];
            }
            if (bAdd)
            {
                table.Rows.Add(dr);
            }
            m_Dataset.AcceptChanges();
            WriteXml();
        }

        public bool RemoveRow(Dictionary<string, object> dicPrimaryKeys)
        {
            bool bRemoved = false;

            DataTable table = m_Dataset.Tables[0];
            object[] primaryKeyValue = new object[table.PrimaryKey.Length];
            for (int i = 0; i < table.PrimaryKey.Length; i++)
            {
                // Every key column must appear in the dictionary, and extra entries are ignored;
                // if no row matches, the method returns false and does not rewrite the file.
                if (!dicPrimaryKeys.ContainsKey(table.PrimaryKey[i].ColumnName))
                {
                    throw new Exception("Primary key value is not provided!");
                }
                primaryKeyValue[i] = dicPrimaryKeys[table.PrimaryKey[i].ColumnName];
            }
            DataRow dr = table.Rows.Find(primaryKeyValue);
            if (dr != null)
            {
                table.Rows.Remove(dr);
                m_Dataset.AcceptChanges();
                WriteXml();
                bRemoved = true;
            }

            return bRemoved;
        }

        /// <summary>
        /// Read dataset database from XML file
        /// </summary>
        /// <returns>True if data is read from XML file</returns>
        protected bool ReadXml()
        {
            bool bRead = false;
            // The lock stays held during the retries: there are three attempts, 500 ms apart, and
            // then the last exception is rethrown. The method returns true or throws, and the
            // constructor turns a throw into IsValid false.
            lock (xmlLock)
            {
                int iRetryCount = 0;
                while (true)
                {
                    try
                    {
                        m_Dataset.ReadXml(m_strFileXML, XmlReadMode.ReadSchema);
                        bRead = true;
                        break;
                    }
                    catch
                    {
                        if (iRetryCount < 2)
                        {
                            iRetryCount++;
                            System.Threading.Thread.Sleep(500);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }

            return bRead;
        }

        /// <summary>
        /// Write dataset database to XML file
        /// </summary>
        protected void WriteXml()
        {
            // Uses the same lock and retry rule as ReadXml, and replaces the whole file with all
            // tables and the schema.
            lock (xmlLock)
            {
                int iRetryCount = 0;
                while (true)
                {
                    try
                    {
                        m_Dataset.WriteXml(m_strFileXML, XmlWriteMode.WriteSchema);
                        break;
                    }
                    catch
                    {
                        if (iRetryCount < 2)
                        {
                            iRetryCount++;
                            System.Threading.Thread.Sleep(500);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
        }
    }
}
