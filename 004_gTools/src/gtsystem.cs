/*
 * Defines two plain data types: a folder node that nests child folders and files, and a document
 * category whose text form is its DocType.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using ElanSystem;
using Devart.Data.MySql;

namespace gTools
{
    public class CFolder
    {
        public string Name;
        public string Path;
        public int ID = -1;
        public List<CFolder> Folders = new List<CFolder>();
        public List<CFile> Files = new List<CFile>();
    }

    public class CDocCategory
    {
        public int ID = -1;
        public string DocType = "";
        /// <summary>
        /// Returning DocType means string formatting and list controls that call ToString show the
        /// category's type.
        /// </summary>
        public override string ToString()    
        {
            return DocType;
        }
    }
}
