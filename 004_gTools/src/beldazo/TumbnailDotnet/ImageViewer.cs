/*
 * Shows one image scaled to fit and centered in a user control, with an optional drop shadow for
 * thumbnails and a blue frame when marked active. LoadImage reads a file once and keeps a resized
 * copy, and OnPaint scales that copy to the current control size on each repaint. A
 * FlowLayoutPanel subclass alongside it keeps its scroll position when a child control gets focus.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace beldazo.TumbnailDotnet
{
  /// <summary>
  /// Returning the current scroll position instead of the focused control's location stops the
  /// panel from jumping when a child receives focus.
  /// </summary>
  public class ThumbnailFlowLayoutPanel: FlowLayoutPanel 
  { 
    protected override Point ScrollToControl(Control activeControl) 
    { 
      return this.AutoScrollPosition; 
    } 
  }

  public class ImageViewer : System.Windows.Forms.UserControl
  {
    private System.ComponentModel.IContainer components;
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #region Windows Form Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // ImageViewer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
      this.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.DoubleBuffered = true;
      this.Name = "ImageViewer";
      this.Size = new System.Drawing.Size(227, 210);
      this.ResumeLayout(false);
    }
    #endregion
    public ImageViewer()              
    {
      m_IsThumbnail = false;
      m_IsActive    = false;
      InitializeComponent();
    }
    //
    // interface
    //
    public System.Drawing.Image Image
    {
      get { return m_Image; }
      set { m_Image = value;}
    }
    public string ImageLocation
    {
      get { return m_ImageLocation; }
      set { m_ImageLocation = value; }
    }
    public bool IsActive
    {
      get { return m_IsActive; }
      // Repaints so the active frame appears or disappears at once.
      set{ m_IsActive = value; Invalidate();}
    }
    public bool IsThumbnail
    {
      get { return m_IsThumbnail; }
      set { m_IsThumbnail = value; }
    }

    /// <summary>
    /// Scales by the smaller of the two ratios so the image fits both limits and keeps its aspect
    /// ratio; e.g. 800x600 into 200x200 gives ratios 0.25 and 0.333, so 0.25 and a 200x150 copy.
    /// Larger limits enlarge the image.
    /// </summary>
    public void LoadImage(string imageFilename, int width, int height)
    {
      Image img = System.Drawing.Image.FromFile(imageFilename);
      m_ImageLocation = imageFilename;
      
      int w           = img.Width;
      int h           = img.Height;
      int maxWidth    = width;
      int maxHeight   = height;
      
      // first ratio
      double ratioW      = (double)maxWidth / (double)w;
      double ratioH      = (double)maxHeight / (double)h;
      // which ratio do we have to take ?
      double ratio       = ratioW <= ratioH ? ratioW : ratioH;
      
      w  = (int)(w*ratio);
      h  = (int)(h*ratio);
      m_Image            = new System.Drawing.Bitmap(w,h);
      System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(m_Image);
      g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
      g.DrawImage(img, 0, 0, w, h);
      g.Dispose();
      // Disposing the source releases the file, which Image.FromFile otherwise keeps locked; only
      // the scaled bitmap is kept.
      img.Dispose();
    }
    protected override void OnPaint(PaintEventArgs e)
    {
      Graphics g = e.Graphics;
      if(g == null) return;
      if(this.m_Image == null) return;
      
      int w           = m_Image.Width;
      int h           = m_Image.Height;
      // Leaves a 4-pixel margin on each side. E.g. in the default 227x210 control a 200x150 image
      // gets limits 219x202 and ratio 1.095, giving 219x164 drawn at x 4, y 4+(202-164)/2 = 23.
      int maxWidth    = this.Width - 8;
      int maxHeight   = this.Height - 8;
      
      // first ratio
      double ratioW      = (double)maxWidth / (double)w;
      double ratioH      = (double)maxHeight / (double)h;
      // which ratio do we have to take ?
      double ratio       = ratioW <= ratioH ? ratioW : ratioH;

      w  = (int)(w*ratio);
      h  = (int)(h*ratio);
      
      int x = 4 + (maxWidth-w)/2;
      int y = 4 + (maxHeight-h)/2;
      
      g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Gray), x, y, w, h);
      if(m_IsThumbnail == true)
      {
        // Three dark gray lines along the bottom and right edges, offset 3 pixels, form the
        // thumbnail shadow.
        for(int i=0; i<3; i++)
        {
          g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.DarkGray), new Point(x+3,y+h+1+i), new Point(x+w+3,y+h+1+i));
          g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.DarkGray), new Point(x+w+1+i,y+3), new Point(x+w+1+i,y+h+3));
        }
      }
      g.DrawImage(m_Image,x,y,w,h);

      // A white 1-pixel outline sits on the image edge, with a blue 2-pixel frame 2 pixels outside
      // it.
      if(m_IsActive == true)
      {
        g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.White, 1), x, y, w, h);
        g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Blue, 2), x-2, y-2, w+4, h+4);
      }
    }
    private void OnResize(object sender, System.EventArgs e)
    {
      Invalidate();
    }    
    //
    // fields
    //
    private System.Drawing.Image  m_Image;  
    private string                 m_ImageLocation;          
    private bool                   m_IsThumbnail;
    private bool                   m_IsActive;
  }
}
