using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Client.IO;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// Chooses the region new buckets are created in; SetDefaults shows the stored choice and
	/// Apply stores the selected one in the GeneralOptions section.
	/// </summary>
	public class BucketLocationControl : UserControl
	{
		private Label _lblLocation;
		private ComboBox _cmbLocation;

		public BucketLocationControl()
		{
			_lblLocation = new Label();
			_cmbLocation = new ComboBox();
			_lblLocation.Location = new Point(0, 3);
			_lblLocation.Size = new Size(200, 20);
			_lblLocation.Text = "Create new buckets in:";
			_cmbLocation.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (BucketLocation location in Enum.GetValues(typeof(BucketLocation)))
			{
				_cmbLocation.Items.Add(location);
			}
			_cmbLocation.Location = new Point(204, 0);
			_cmbLocation.Size = new Size(150, 21);
			_cmbLocation.Name = "_cmbLocation";
			Controls.Add(_lblLocation);
			Controls.Add(_cmbLocation);
			Size = new Size(360, 24);
		}

		public BucketLocation BucketLocation
		{
			get { return (BucketLocation)_cmbLocation.SelectedItem; }
			set { _cmbLocation.SelectedItem = value; }
		}

		public void SetDefaults()
		{
			BucketLocation = OptionsFactory.Factory.Serializer.GeneralOptions.BucketLocation;
		}

		public void Apply()
		{
			OptionsFactory.Factory.Serializer.GeneralOptions.BucketLocation = BucketLocation;
		}
	}
}
