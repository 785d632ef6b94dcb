/*
 * Shows an image in a small tool window centred on its parent, using one ImageDisplayControl that
 * fills the form in scrollable mode, and passes images, given as an Image or raw bytes, straight
 * to that control.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using AllaRia.Core.Controls;

namespace AllaRia.Core.Viewers;

public class ImageDisplayForm : System.Windows.Forms.Form
{
  private System.ComponentModel.IContainer components;
  private ImageDisplayControl imageDisplayControl1;

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
    this.imageDisplayControl1 = new AllaRia.Core.Controls.ImageDisplayControl();
    this.SuspendLayout();
    // 
    // imageDisplayControl1
    // 
    this.imageDisplayControl1.AutoScroll = true;
    this.imageDisplayControl1.BackColor = System.Drawing.SystemColors.Control;
    this.imageDisplayControl1.Dock = System.Windows.Forms.DockStyle.Fill;
    this.imageDisplayControl1.Image = null;
    this.imageDisplayControl1.ImageSizeMode = AllaRia.Core.Controls.ImageDisplayControl.SizeMode.Scrollable;
    this.imageDisplayControl1.Location = new System.Drawing.Point(0, 0);
    this.imageDisplayControl1.Name = "imageDisplayControl1";
    this.imageDisplayControl1.OriginalFormat = System.Drawing.Imaging.ImageFormat.Bmp;
    this.imageDisplayControl1.Size = new System.Drawing.Size(483, 230);
    this.imageDisplayControl1.TabIndex = 1;
    // 
    // ImageDisplayForm
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(483, 230);
    this.Controls.Add(this.imageDisplayControl1);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "ImageDisplayForm";
    this.ShowIcon = false;
    this.ShowInTaskbar = false;
    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
    this.Text = "Image Viewer";
    this.ResumeLayout(false);

  }

  /// <summary>
  /// Sets or gets the image to be displayed
  /// </summary>
  public Image Image
  {
    get { return this.imageDisplayControl1.Image; }
    set { this.imageDisplayControl1.Image = value; }
  }

  /// <summary>
  /// Sets the image to be displayed from the Byte array provided
  /// </summary>
  /// <param name="imgData"></param>
  public void SetImage(byte[] imgData)
  {
    // Turning the bytes into an image is left entirely to the control.
    this.imageDisplayControl1.SetImage(imgData);
  }

  public ImageDisplayForm() 
  {
    InitializeComponent();
  }

  public ImageDisplayForm(Image img) 
  {
    InitializeComponent();
    // Must come after InitializeComponent, since the Image setter writes to imageDisplayControl1,
    // which is still null before then.
    this.Image = img;
  }
}
