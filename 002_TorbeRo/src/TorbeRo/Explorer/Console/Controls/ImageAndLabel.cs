/*
 * A user control that shows an image docked to the left of a caption label filling the remaining
 * width; the get and set methods pass straight through to the two inner controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Controls
{
	public class ImageAndLabel : UserControl
	{
		private System.ComponentModel.IContainer components;

	  protected Label captionLabel;
	  protected PictureBox iconBox;

		public ImageAndLabel()
		{
      InitializeComponent();
		}

	  public Image GetIcon()
	  {
      return iconBox.Image;
	  }

	  public void SetIcon(Image value)
	  {
		  // The picture box uses AutoSize mode, so it resizes to fit the new image.
		  iconBox.Image = value;
	  }

	  public string GetCaption()
	  {
			return captionLabel.Text;
	  }

	  public void SetCaption(string value)
	  {
			captionLabel.Text = value;
	  }

	  protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
		  this.captionLabel = new System.Windows.Forms.Label();
		  this.iconBox = new System.Windows.Forms.PictureBox();
		  ((System.ComponentModel.ISupportInitialize)(this.iconBox)).BeginInit();
		  this.SuspendLayout();
		  //
		  // captionLabel
		  //
		  this.captionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		  this.captionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		  this.captionLabel.Location = new System.Drawing.Point(37, 0);
		  this.captionLabel.Name = "m_label";
		  this.captionLabel.Size = new System.Drawing.Size(378, 39);
		  this.captionLabel.TabIndex = 8;
		  this.captionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		  //
		  // iconBox
		  //
		  this.iconBox.Dock = System.Windows.Forms.DockStyle.Left;
		  this.iconBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		  this.iconBox.Location = new System.Drawing.Point(0, 0);
		  this.iconBox.Name = "m_pictureBox";
		  this.iconBox.Size = new System.Drawing.Size(37, 39);
		  this.iconBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		  this.iconBox.TabIndex = 9;
		  this.iconBox.TabStop = false;
		  //
		  // ImageAndLabel
		  //
		  this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		  this.Controls.Add(this.captionLabel);
		  this.Controls.Add(this.iconBox);
		  this.Name = "ImageAndLabel";
		  this.Size = new System.Drawing.Size(415, 39);
		  ((System.ComponentModel.ISupportInitialize)(this.iconBox)).EndInit();
		  this.ResumeLayout(false);
		  this.PerformLayout();

		}
	}
}
