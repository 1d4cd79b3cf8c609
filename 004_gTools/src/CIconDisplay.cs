/*
 * Shows the icon for a file name in one of two modes. If the icon library maps the name to a
 * folder, the folder goes to a thumbnail controller, and each OnAdd callback adds a 64-pixel image
 * viewer to the flow panel. Otherwise one image file under the local icon folder becomes the
 * picture box background. SetFile drives each change, and Closing releases the single image.
 * Controller callbacks reach the controls through Invoke, which runs them on the control's thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
	using beldazo.TumbnailDotnet;
	using System.IO;

	public class CIconDisplay : UserControl
	{
		private ThumbnailController m_Controller;
		private System.ComponentModel.IContainer components;
		private ThumbnailFlowLayoutPanel IconDisplay;
		private CConfigData ConfigData;
		private PictureBox pb_SingleIcon;

		public delegate void IconDownloadStartEvent();
		private event IconDownloadStartEvent IconDownloadStartEventHandler;
		public delegate void IconDownloadEndEvent();
		private event IconDownloadEndEvent IconDownloadEndEventHandler;


		public CIconDisplay(CConfigData c)
		{
			ConfigData = c;

			InitializeComponent();

			IconDisplay.Dock = DockStyle.Fill;




			// AddImage uses this cached delegate to call itself again on the UI thread when a
			// controller callback arrives from another thread.
			m_AddImageDelegate = new DelegateAddImage(AddImage);


			m_Controller = new ThumbnailController();
			m_Controller.OnStart += new ThumbnailControllerEventHandler(m_Controller_OnStart);
			m_Controller.OnAdd += new ThumbnailControllerEventHandler(m_Controller_OnAdd);
			m_Controller.OnEnd += new ThumbnailControllerEventHandler(m_Controller_OnEnd);

			IconDownloadStartEventHandler += new IconDownloadStartEvent(IconDownloadStart);
			IconDownloadEndEventHandler += new IconDownloadEndEvent(IconDownloadEnd);
		}
		public void Closing()
		{

			if(pb_SingleIcon.BackgroundImage!=null)
			{
				Image im = pb_SingleIcon.BackgroundImage;
				pb_SingleIcon.BackgroundImage = null;
				im.Dispose();
			}




		}
		private void m_Controller_OnStart(object sender, ThumbnailControllerEventArgs e)
		{
			// Invoke runs the start handler on the control's thread and waits for it to finish.
			this.Invoke(IconDownloadStartEventHandler);
		}

		private void m_Controller_OnAdd(object sender, ThumbnailControllerEventArgs e)
		{
			AddImage(e.ImageFilename);
			this.Invalidate();
		}

		private void m_Controller_OnEnd(object sender, ThumbnailControllerEventArgs e)
		{
			try
			{
			this.Invoke(IconDownloadEndEventHandler);
			if (this.InvokeRequired)
			{
				this.Invoke(new ThumbnailControllerEventHandler(m_Controller_OnEnd), new object[] { sender, e });
			}
			}
			catch
			{
			}
		}
		private void IconDownloadEnd()
		{
		}

		private void IconDownloadStart()
		{
		}
		private delegate void DelegateAddImage(String imageFilename);
		private DelegateAddImage m_AddImageDelegate;

		/// <summary>
		/// When called off the UI thread, this method invokes itself through m_AddImageDelegate. On
		/// the UI thread it loads the file with 256 and 256 passed to LoadImage, then sets the
		/// viewer to ImageSize on each side.
		/// </summary>
		private void AddImage(String imageFilename)
		{
			try
			{
				if (this.InvokeRequired)
				{
					this.Invoke(m_AddImageDelegate, new object[] { imageFilename });
				}
				else
				{
					int size = ImageSize;
	                ImageViewer image = new ImageViewer();
					image.Dock = DockStyle.Bottom;
					image.LoadImage(imageFilename, 256, 256);

					image.Width = size;
					image.Height = size;
					image.IsThumbnail = true;

					
					IconDisplay.Controls.Add(image);
				}
			}
			catch { }
		}
		/// <summary>
		/// The size is fixed, so every thumbnail is 64 by 64 pixels.
		/// </summary>
		int ImageSize
		{
			get { return 64; }
		}


		public void SetFile(string filename, bool editable )
		{




			// Clearing first means thumbnails from the previous file are not kept alongside the
			// new ones.
			IconDisplay.Controls.Clear();


			String folder = ConfigData.IconLibrary.GetIconFolder(filename);
			if (folder != null)
			{
				String folderActual = ConfigData.IconLibrary.GetIconFolderActual(filename);
				this.pb_SingleIcon.Visible = false;

				m_Controller.AddFolder(folder);
			}
			else
			{
				String filename1 = ConfigData.LocalIconFolder;
				// A name that starts with the channel tag loses the tag plus one more character.
				// For example, tag "tv" and name "tv_a.ico" give "a.ico", appended to
				// LocalIconFolder. Such a name must be longer than the tag, or Substring throws.
				if (!filename.StartsWith(ConfigData.IconLibrary.ChannelTagName))
				{
					filename1 += filename;
				}
				else
				{
					filename1 += filename.Substring(ConfigData.IconLibrary.ChannelTagName.Length+1);
				}
			

				

				if (File.Exists(filename1))
				{
					pb_SingleIcon.Visible = true;
					// Image.FromFile keeps its file locked until the image is disposed, so the old
					// image is disposed before a new one is loaded.
					if (pb_SingleIcon.BackgroundImage != null)
					{
						Image im = pb_SingleIcon.BackgroundImage;
						pb_SingleIcon.BackgroundImage = null;
						im.Dispose();

					}
					MemoryStream ms = new MemoryStream();



				
					// Where the directory separator is '/', backslashes in the built path are
					// turned into forward slashes.
					Image image = Image.FromFile(Path.DirectorySeparatorChar == '/' ? filename1.Replace('\\', '/') : filename1);

					pb_SingleIcon.BackgroundImage = null;//to release so can save over
					pb_SingleIcon.BackgroundImage = image;
	
				}
				else
				{
					this.pb_SingleIcon.Visible = false;

				}
	
			}
		}



		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pb_SingleIcon = new System.Windows.Forms.PictureBox();
            this.IconDisplay = new beldazo.TumbnailDotnet.ThumbnailFlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pb_SingleIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pb_SingleIcon
            // 
            this.pb_SingleIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pb_SingleIcon.BackColor = System.Drawing.Color.White;
            this.pb_SingleIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_SingleIcon.Location = new System.Drawing.Point(99, 59);
            this.pb_SingleIcon.Name = "pb_SingleIcon";
            this.pb_SingleIcon.Size = new System.Drawing.Size(298, 213);
            this.pb_SingleIcon.TabIndex = 1;
            this.pb_SingleIcon.TabStop = false;
            // 
            // IconDisplay
            // 
            this.IconDisplay.AutoScroll = true;
            this.IconDisplay.BackColor = System.Drawing.Color.White;
            this.IconDisplay.Location = new System.Drawing.Point(403, 134);
            this.IconDisplay.Name = "IconDisplay";
            this.IconDisplay.Size = new System.Drawing.Size(71, 62);
            this.IconDisplay.TabIndex = 0;
            // 
            // CIconDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pb_SingleIcon);
            this.Controls.Add(this.IconDisplay);
            this.Name = "CIconDisplay";
            this.Size = new System.Drawing.Size(520, 326);
            ((System.ComponentModel.ISupportInitialize)(this.pb_SingleIcon)).EndInit();
            this.ResumeLayout(false);

		}
}
}
