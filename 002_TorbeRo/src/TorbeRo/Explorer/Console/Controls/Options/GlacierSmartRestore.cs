using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.S3Client.Glacier.Jobs.Retrieving;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// The data retrieval policy of one region of an account: no limit, the free tier, or a rate in
	/// MB an hour. Edits count (IsChanged) once the loaded values are shown (IsLoaded).
	/// </summary>
	public class GlacierSmartRestore : UserControl
	{
		private RadioButton _rbNone;
		private RadioButton _rbFreeTier;
		private RadioButton _rbBytesPerHour;
		private NumericUpDown _numMbPerHour;
		private Label _lblMbPerHour;

		public GlacierSmartRestore()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The account the panel's region belongs to.
		/// </summary>
		public RetrievalStrategy Account { get; set; }

		/// <summary>
		/// True once the region's values are shown; from then on edits mark the panel changed.
		/// </summary>
		public bool IsLoaded { get; set; }

		/// <summary>
		/// True when the user changed the panel after it was loaded.
		/// </summary>
		public bool IsChanged { get; private set; }

		public GlacierRetrievalRateLimits GetRateLimit()
		{
			if (_rbBytesPerHour.Checked)
				return GlacierRetrievalRateLimits.BytesPerHour;
			return _rbFreeTier.Checked ? GlacierRetrievalRateLimits.FreeTier : GlacierRetrievalRateLimits.None;
		}

		public void SetRateLimit(GlacierRetrievalRateLimits limits)
		{
			_rbBytesPerHour.Checked = limits == GlacierRetrievalRateLimits.BytesPerHour;
			_rbFreeTier.Checked = limits == GlacierRetrievalRateLimits.FreeTier;
			_rbNone.Checked = limits == GlacierRetrievalRateLimits.None;
		}

		/// <summary>
		/// The rate in MB an hour.
		/// </summary>
		public double GetMbPerHour()
		{
			return (double)_numMbPerHour.Value;
		}

		public void SetMbPerHour(double mbPerHour)
		{
			_numMbPerHour.Value = Math.Max(_numMbPerHour.Minimum, Math.Min(_numMbPerHour.Maximum, (decimal)mbPerHour));
		}

		private void OnChanged(object sender, EventArgs e)
		{
			_numMbPerHour.Enabled = _rbBytesPerHour.Checked;
			if (IsLoaded)
				IsChanged = true;
		}

		private void InitializeComponent()
		{
			_rbNone = new RadioButton { Name = "_rbNone", Text = "No retrieval limit", Location = new Point(8, 8), Size = new Size(360, 20) };
			_rbFreeTier = new RadioButton { Name = "_rbFreeTier", Text = "Free tier only", Location = new Point(8, 32), Size = new Size(360, 20) };
			_rbBytesPerHour = new RadioButton { Name = "_rbBytesPerHour", Text = "Maximum retrieval rate", Location = new Point(8, 56), Size = new Size(360, 20) };
			_numMbPerHour = new NumericUpDown { Name = "_numMbPerHour", Location = new Point(28, 80), Size = new Size(100, 20), DecimalPlaces = 2, Minimum = 0, Maximum = 1048576 };
			_lblMbPerHour = new Label { Text = "MB an hour", Location = new Point(134, 82), Size = new Size(120, 20) };
			foreach (RadioButton button in new[] { _rbNone, _rbFreeTier, _rbBytesPerHour })
				button.CheckedChanged += OnChanged;
			_numMbPerHour.ValueChanged += OnChanged;
			Controls.AddRange(new Control[] { _rbNone, _rbFreeTier, _rbBytesPerHour, _numMbPerHour, _lblMbPerHour });
			Name = "GlacierSmartRestore";
			Size = new Size(380, 110);
		}
	}
}
