using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Help page: the help file chosen in the tree (a path below LocalHelpFolder, e.g.
    /// Files\g!Tools.chm), opened in the help viewer as F1 opens it.
    /// </summary>
    public class CHelpDisplay : CDocumentDisplay
    {
        public CHelpDisplay(CConfigData c) : base(c, "Help", "help file", c.LocalHelpFolder)
        {
        }

        protected override string Describe(string filename)
        {
            string date = ConfigData.HelpLibrary.GetFileDate(filename);
            return filename + (date != null ? "\nDate: " + date : "");
        }

        protected override void Open(string path)
        {
            Help.ShowHelp(this, path);
        }
    }
}
