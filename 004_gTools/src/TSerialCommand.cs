using System.Data.Odbc;
namespace gTools
{
    /// <summary>
    /// The TSerialCommand structure is used to populate RS232 and IP commands in the library.
    /// </summary>
    public class TSerialCommand
    {
        /// <summary>
        /// Name is the human readable string saved in the library for the command.
        /// </summary>
        public string Name;
        /// <summary>
        /// Data is the array of bytes containg the command to be transmitted
        /// </summary>
        public byte[] Data;
        /// <summary>
        /// Tagged indicated whether or not the command should be processed as a tagged command.
        /// </summary>
        public bool Tagged;

        ///<summary>
        /// Copies Name, Data, and Tagged member values from the provided TSerialCommand object
        ///</summary>
        public void CopyFrom(TSerialCommand from)
        {
            // Name and Tagged are plain assignments; strings are immutable, so sharing Name is
            // harmless.
            Name = from.Name;
            Tagged = from.Tagged;
            // Data gets a new array, so later byte edits on either command don't affect the other.
            if (from.Data != null)
            {
                int len = from.Data.Length;
                Data = new byte[len];
                int pos = 0;
                foreach (byte b in from.Data)
                    Data[pos++] = b;
            }
            else
                Data = null;
        }
    }
}
