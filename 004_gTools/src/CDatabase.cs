/*
 * Reads "Key=Value" settings from an ini file, resolves the configured database host to an IP
 * address, and builds two MySQL connections to the same server and database. The constructor must
 * load the settings before building the connections, because host and port come from them.
 * Resources_Open, Resources_Close, Resources_CreateCommand and IsConnected all work only on
 * dl_Resources. dl_Connection is configured here but never opened by this class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Devart.Data.MySql;
using BrivelorSystem;
using HLUtilities;

namespace gTools
{
    public class CDatabase
    {
        public MySqlConnection dl_Connection;
        public MySqlConnection dl_Resources;
        public string Category_Table = "g_categories";
        public string Category_Ptr = "g_cat1";
        // "Key=Value" lines of gTools.ini in the library's gTools folder; DB_Host and DB_Port name
        // the database server, CConfigData reads the rest.
        protected Dictionary<string, string> IniSettings = new Dictionary<string, string>();

        public CDatabase()
        {
            LoadSettings(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Brivelor Home Systems\gToolsLibrary\gTools\gTools.ini");
            // Has to run after LoadSettings; otherwise DB_Host and DB_Port always fall back to
            // their defaults.
            SetupConnections();
        }

        private void LoadSettings(string file)
        {
            // If the file is missing, the dictionary stays empty and every Setting call returns
            // its default.
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int index = line.IndexOf('=');
                // Splits at the first '=', so "A=b=c" gives key A the value "b=c". Lines with no
                // '=' or a leading '=' are skipped, and a repeated key keeps its last value.
                if (index > 0) IniSettings[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
            }
        }

        protected string Setting(string key, string defaultValue)
        {
            string value;
            return IniSettings.TryGetValue(key, out value) ? value : defaultValue;
        }

        private void SetupConnections()
        {
            // This fallback address is kept if resolution throws.
            string ip = "203.0.113.10";
            string host = Setting("DB_Host", "db.example");

            System.Net.IPAddress address;

            try
            {
                // An address is taken as it is, without a lookup.
                if (System.Net.IPAddress.TryParse(host, out address))
                {
                    ip = address.ToString();
                }
                else if (System.Environment.OSVersion.Version.Major < 6)
                {
                    Logger.Log("IP1:" + ip);
                    ip = this.DoGetHostEntry(host);
                    Logger.Log("IP11:" + ip);
                }
                else
                {
                    Logger.Log("IP2:" + ip);
                    ip = UtilitiesTCP.GetAddressFromURL(host).ToString();
                    Logger.Log("IP22:" + ip);
                }

            }
            catch
            {
                Logger.Log("IP3:" + ip);
                ip = "203.0.113.10";
            }

            this.dl_Connection = new Devart.Data.MySql.MySqlConnection();
            this.dl_Connection.Name = "dl_Connection";
            this.dl_Connection.ConnectionString = "User Id=USER_PLACEHOLDER;Password=PASSWORD_PLACEHOLDER;Host=" + ip + ";Port=" + Setting("DB_Port", "3306") + ";Database=mydomains_docs;";

            this.dl_Resources = new Devart.Data.MySql.MySqlConnection();
            this.dl_Resources.Name = "dl_Resources";
            this.dl_Resources.ConnectionString = "User Id=USER_PLACEHOLDER;Password=PASSWORD_PLACEHOLDER;Host=" + ip + ";Port=" + Setting("DB_Port", "3306") + ";Database=mydomains_docs;";
        }

        /// <summary>
        /// Returns the first address the DNS lookup gives, or the fallback when the list is empty.
        /// A failed lookup throws to the caller.
        /// </summary>
        public string DoGetHostEntry(string hostname)
        {
            System.Net.IPHostEntry addr = System.Net.Dns.GetHostEntry(hostname);

            foreach (System.Net.IPAddress inaddr in addr.AddressList)
            {
                return inaddr.ToString();
            }
            return "203.0.113.10";
        }

        public bool Resources_Open()
        {
            this.dl_Resources.Open();
            return true;
        }

        public bool Resources_Close()
        {
            this.dl_Resources.Close();
            return true;
        }

        public MySqlCommand Resources_CreateCommand(string cmd)
        {
            MySqlCommand command = this.dl_Resources.CreateCommand();
            command.CommandText = cmd;
            return command;
        }

        /// <summary>
        /// Every state except Closed counts as connected, including Connecting and Broken.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                if (this.dl_Resources.State == System.Data.ConnectionState.Closed)
                    return false;
                return true;
            }
        }
    }
}
