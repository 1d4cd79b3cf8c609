using System;
using System.Linq;
using System.Windows.Forms;
using gTools;
using Xunit;

namespace gTools.Tests
{
    [Collection("Windows")]
    public class ProgramTests
    {
        [Fact]
        public void MainWindowOpensEveryPageAndCloses()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                Application.DoEvents();
                CMainNavigator navigator = form.Controls.Find("uc_MainNavigation", true).OfType<CMainNavigator>().Single();
                Button[] pages = navigator.Controls.OfType<Button>().ToArray();
                Assert.True(pages.Length >= 15);
                foreach (Button page in pages)
                {
                    page.PerformClick();
                    Application.DoEvents();
                }
                form.Close();
                Assert.True(form.IsDisposed);
            }
        }
    }
}
