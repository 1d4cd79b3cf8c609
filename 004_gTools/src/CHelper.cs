/*
 * Reads a help index of key/value pairs from HelpIndex.dat in the given folder and looks up help
 * pages by key, falling back to key "0" when a key is missing.
 */
using System;
using System.IO;
using System.Collections;

namespace gTools
{
	public class CHelper
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public CHelper(string LocalgToolsFolder)
		{
			LoadTable(LocalgToolsFolder);
		}

		private void LoadTable(string LocalgToolsFolder)
		{
			this.HelpIndex.Clear();
			// The folder is joined by plain concatenation, so it must end with a path separator.
			string toc_file_path = LocalgToolsFolder+ "HelpIndex.dat";
			if(!File.Exists(toc_file_path))
			{
				return;
			}
			FileStream fs = new FileStream(toc_file_path, FileMode.Open, FileAccess.Read);
			StreamReader reader = new StreamReader(fs);
			reader.BaseStream.Seek(0, SeekOrigin.Begin);
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				int iFirstStartTag = line.IndexOf('<');
				int iFirstEndTag   = line.IndexOf('>');
				int iLastStartTag = line.LastIndexOf('<');
				int iLastEndTag   = line.LastIndexOf('>');

				// A line qualifies only with two separate tag pairs; the key comes from the first
				// and the value from the last, so "<12> <intro.htm>" gives key "12" and value
				// "intro.htm".
				if(iFirstStartTag > -1 && iLastStartTag > -1&& 
					iFirstStartTag < iFirstEndTag &&
					iLastStartTag < iLastEndTag && iFirstStartTag < iLastStartTag)
				{
					string key   = line.Substring(iFirstStartTag+1, iFirstEndTag-iFirstStartTag-1);
					string value = line.Substring(iLastStartTag+1, iLastEndTag-iLastStartTag-1);
					// Hashtable.Add throws on a duplicate key, ending the load.
					HelpIndex.Add(key, value);
				}

			}
            fs.Close();
		}

        public string Page(string tocID)
        {
            string Value = (string)HelpIndex[tocID];
            if (Value == null)
            {
                // If "0" is also absent, null is returned.
                Value = (string)HelpIndex["0"];
            }
            return Value;
        }
        private Hashtable HelpIndex = new Hashtable();
	}
}
