using System.Linq;

namespace gTools
{
    /// <summary>
    /// Manuals page: the manual chosen in the tree (its file name in LocalCatalogPath) with its
    /// catalog entry, opened in the system's viewer.
    /// </summary>
    public class CManualDisplay : CDocumentDisplay
    {
        public CManualDisplay(CConfigData c) : base(c, "Manuals", "manual", c.LocalCatalogPath + "\\")
        {
        }

        protected override string Describe(string filename)
        {
            CDocument doc = ConfigData.ManualLibrary.GetDocument(filename);
            if (doc == null)
                return filename;
            // The catalog holds one entry per product the document belongs to.
            string models = string.Join(", ", ConfigData.ManualLibrary.GetManualUsedAtList(doc.ID).Select(id => ConfigData.ManualLibrary.GetProductName(int.Parse(id))));
            return doc.Name + "\n\nModels: " + models + "\nType: " + doc.DocType +
                "\nRevision: " + doc.Rev + "\nDate: " + doc.Date + "\nFile: " + filename +
                (doc.Image == 3 ? "\n\nA newer version is on the server: see the Update page." : "");
        }
    }
}
