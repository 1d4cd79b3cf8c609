/*
 * Builds a throwaway icon library in the temp folder, puts the library tree and the icon page on
 * one form, and checks what the page shows as tree nodes are selected. Selecting a folder fills
 * the thumbnail panel. A folder picked while another folder's thumbnails are still arriving must
 * leave only the new folder's images. Selecting a file hides the thumbnails and shows that one
 * image. MakeFolder gives every image its own size, so the single view can be recognised by its
 * dimensions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using beldazo.TumbnailDotnet;
using Crownwood.DotNetMagic.Controls;
using Xunit;
using static gTools.Tests.Helpers;

namespace gTools.Tests
{
    public class IconTests
    {
        [Fact]
        public void IconPageShowsAFolderChosenInTheTreeAsThumbnailsAndAFileOnItsOwn()
        {
            string root = MakeFolder(Path.GetTempPath(), Guid.NewGuid().ToString());
            MakeFolder(root, "Lights", "bulb.png", "lamp.png", "spot.png");
            // Many holds 10.png to 14.png, sized 41x21 to 45x25, and the catalog lists the folder
            // with no files.
            MakeFolder(root, "Many", Enumerable.Range(10, 5).Select(i => i + ".png").ToArray());
            File.WriteAllText(Path.Combine(root, "IconLibrary.xml"), "<IconLibrary><Version Name=\"1\"/><Folder Name=\"Lights\" ID=\"1\">" +
                "<File Name=\"bulb.png\"/><File Name=\"lamp.png\"/><File Name=\"spot.png\"/></Folder><Folder Name=\"Many\" ID=\"2\"/></IconLibrary>");
            CListTree tree = new CListTree();
            CConfigData config = new CConfigData(tree);
            config.LocalIconFolder = root + "\\";
            tree.ConfigData = config;
            ImageList status = new ImageList();
            status.Images.AddRange(Enumerable.Range(0, 8).Select(i => (Image)new Bitmap(16, 16)).ToArray());
            tree.StatusImages = status;
            tree.SetActiveDisplay(DisplayType.Icon);
            CIconDisplay page = new CIconDisplay(config);
            // Tree selections reach the page only through this event.
            tree.SetFile_Event += page.SetFile;
            using (Form form = new Form())
            {
                form.Controls.Add(tree);
                form.Controls.Add(page);
                form.Show();
                Node lights = tree.tc_Tree.Nodes[0].Nodes[0].Nodes[0];
                Assert.Equal("Lights", lights.Text);
                ThumbnailFlowLayoutPanel thumbnails = page.Controls.OfType<ThumbnailFlowLayoutPanel>().Single();
                PictureBox single = page.Controls.OfType<PictureBox>().Single();
                // The user picks Lights while the scan of Many waits to hand over its next icon.
                bool switched = false;
                // The first thumbnail Many produces posts a switch to Lights. The flag stops
                // Lights' own thumbnails from posting the switch again.
                thumbnails.ControlAdded += delegate
                {
                    if (!switched)
                    {
                        switched = true;
                        page.BeginInvoke(new MethodInvoker(delegate { Thread.Sleep(100); lights.Select(); }));
                    }
                };
                lights.Parent.Nodes[1].Select();
                WaitFor(() => thumbnails.Controls.Count >= 3, 10);
                // The pause and DoEvents let any queued work run before the panel is read, so the
                // check sees the panel's final state.
                Thread.Sleep(100);
                Application.DoEvents();
                Assert.Equal(new[] { "bulb.png", "lamp.png", "spot.png" }, thumbnails.Controls.Cast<ImageViewer>().Select(v => Path.GetFileName(v.ImageLocation)));
                Assert.False(single.Visible);

                lights.Nodes[2].Select();
                Assert.Empty(thumbnails.Controls);
                Assert.True(single.Visible);
                // spot.png is index 2 in MakeFolder, so 41+2 by 21+2 gives 43x23.
                Assert.Equal(new Size(43, 23), single.BackgroundImage.Size);
                form.Close();
            }
            Directory.Delete(root, true);
        }

        // Each image gets a size of its own: 41x21, 42x22, ...
        private static string MakeFolder(string parent, string name, params string[] files)
        {
            string folder = Path.Combine(parent, name);
            Directory.CreateDirectory(folder);
            for (int i = 0; i < files.Length; i++)
            {
                string file = Path.Combine(folder, files[i]);
                using (Bitmap image = new Bitmap(41 + i, 21 + i))
                {
                    image.Save(file, ImageFormat.Png);
                }
            }
            return folder;
        }
    }
}
