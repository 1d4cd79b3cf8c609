using System;
using System.IO;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Manuals maintenance, the Delete Manual page: as the Edit Manual page, but Delete removes the
    /// chosen manual's docdata row and its local file (the file stays on the FTP server).
    /// </summary>
    public class CUploadResources_Manuals_Delete : CUploadResources_Manuals_Edit
    {
        public CUploadResources_Manuals_Delete() : base("Delete")
        {
            tb_Title.ReadOnly = tb_Rev.ReadOnly = true;
            cb_Type.Enabled = false;
        }

        protected override bool Apply()
        {
            if (MessageBox.Show("Delete the manual \"" + Manual.Name + "\" from the server's catalog?", "Delete Manual", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes ||
                !ConfigData.PostCatalog(delegate { ConfigData.Sql("delete from docdata where docid = @0", Manual.ID); }))
            {
                return false;
            }
            File.Delete(ConfigData.LocalCatalogPath + "\\" + Manual.Filename);
            return true;
        }
    }
}
