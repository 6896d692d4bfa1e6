/*
 * Shows the Free, Trial and Pro activation choices through a WPF control hosted in an ElementHost,
 * while designer-built WinForms radio buttons and labels carry the localized texts and images. The
 * constructor copies those resources into the WPF control once. Afterwards each text setter
 * assigns the same value to the WinForms control and the WPF control, keeping them in step. The
 * selected kind is read only from the WPF control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Interop;

namespace TorbeRo.Shared.Controls.Activation
{
	/// <summary>
	/// Control to show activation type (Free, Trial, License)
	/// </summary>
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public partial class ActivationType : UserControl
	{
		/// <summary>
		/// Values 0, 1 and 2 in the order Free, Trial, Pro.
		/// </summary>
		public enum ActivationKind
		{
			Free = 0,
			Trial = 1,
			Pro = 2,
		}

		#region Properties

		public ActivationKind SelectedActivationType
		{
			get { return activationTypeWpf.SelectedActivationType; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), Localizable(false)]
		public bool ShowFreeActivation
		{
			get { return activationTypeWpf.ShowFree ==  System.Windows.Visibility.Visible; }
			// True maps to Visible and false to Collapsed, so a hidden Free option takes no space;
			// a Hidden value would also read back as false.
			set { activationTypeWpf.ShowFree = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
		}
        
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Localizable(false), Browsable(false)]
		public string FreeTitle
		{
			set { activationTypeWpf.FreeTitle = rdbFree.Text = value; }
		}

		public String FreeDescription
		{
			set { activationTypeWpf.FreeDescriptions =  lblFree.Text = value; }
		}

		public bool PreventActivationFree
		{
			set
			{
				// Blocking Free disables it on both sides, moves the WinForms selection to Trial
				// and marks the Free description red and bold; unblocking reselects Free and
				// restores the control's ForeColor and a regular font.
				activationTypeWpf.FreeEnabled = !value;
				if (value)
				{
					rdbFree.Enabled = false;
					rdbTrial.Checked = true;
					lblFree.ForeColor = Color.Red;
					lblFree.Font = new Font(lblFree.Font, System.Drawing.FontStyle.Bold);
				}
				else
				{
					rdbFree.Enabled = true;
					rdbFree.Checked = true;
					lblFree.ForeColor = ForeColor;
					lblFree.Font = new Font(lblFree.Font, System.Drawing.FontStyle.Regular);
				}
			}
		}

		[Browsable(false), Localizable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TrialRadioButtonText
		{
			get { return rdbTrial.Text; }
			set { activationTypeWpf.TrialTitle = rdbTrial.Text = value; }
		}

		[Browsable(false), Localizable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public String TrialDescriptionText
		{
			get { return lblTrial.Text; }
			set { activationTypeWpf.TrialDescriptions = lblTrial.Text = value; }
		}

		public ActivationType()
		{
			InitializeComponent();
			// Each designer image is copied into a new Bitmap before conversion for the WPF side,
			// so the check box and all three radio buttons must have images in the resources.
			activationTypeWpf.CheckImage = BitmapSourceConverter.ToBitmapSource(new Bitmap(pictureBoxCheck.Image));
			activationTypeWpf.FreeImage = BitmapSourceConverter.ToBitmapSource(new Bitmap(rdbFree.Image));
			activationTypeWpf.FreeTitle = rdbFree.Text;
			activationTypeWpf.FreeDescriptions = lblFree.Text;
			activationTypeWpf.TrialImage = BitmapSourceConverter.ToBitmapSource(new Bitmap(rdbTrial.Image));
			activationTypeWpf.TrialTitle = rdbTrial.Text;
			activationTypeWpf.TrialDescriptions = lblTrial.Text;
			activationTypeWpf.LicenseImage = BitmapSourceConverter.ToBitmapSource(new Bitmap(rdbPro.Image));
			activationTypeWpf.LicenseTitle = rdbPro.Text;
			activationTypeWpf.LicenseDescriptions = lblPro.Text;
			
		}

		#endregion
	}
}
