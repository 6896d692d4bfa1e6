using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Base.Encryption;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.S3Client.Options;
using TorbeRo.S3Client.S3;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// Compression and encryption page: compress uploads, encrypt them on this computer with an
	/// algorithm, key size and password, and S3's own encryption at rest. The password must be
	/// typed twice alike.
	/// </summary>
	public class CompressionEncryptionOptions : BaseOptions
	{
		private static readonly int[] s_aesKeySizes = { 128, 192, 256 };
		private static readonly int[] s_tripleDesKeySizes = { 128, 192 };

		private CheckBox _chkCompression;
		private CheckBox _chkEncryption;
		private Label _lblAlgorithm;
		private ComboBox _cmbAlgorithm;
		private Label _lblKeySize;
		private ComboBox _cmbKeySize;
		private Label _lblPassword;
		private TextBox _txtPassword;
		private Label _lblPasswordRepeat;
		private TextBox _txtPasswordRepeat;
		private Label _lblServerSide;
		private ComboBox _cmbServerSide;

		public CompressionEncryptionOptions()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Like the other pages the dialog adds itself, the page has nothing to load first and is
		/// always applied.
		/// </summary>
		public override bool IsInit
		{
			get { return true; }
		}

		public override bool IsChanged
		{
			get { return true; }
		}

		public override void PreInit()
		{
			EncryptionSettings encryption = OptionsFactory.Factory.Serializer.AdvancedOptions.EncryptionSettings;
			_chkCompression.Checked = OptionsFactory.Factory.Serializer.AdvancedOptions.UseCompression;
			_chkEncryption.Checked = encryption.UseEncryption;
			_cmbAlgorithm.SelectedItem = encryption.Algorithm == EncryptionAlgorithm.TripleDes ? EncryptionAlgorithm.TripleDes : EncryptionAlgorithm.Aes;
			_cmbKeySize.SelectedItem = encryption.KeySize;
			if (_cmbKeySize.SelectedIndex < 0)
			{
				_cmbKeySize.SelectedIndex = _cmbKeySize.Items.Count - 1;
			}
			_txtPassword.Text = encryption.Password;
			_txtPasswordRepeat.Text = encryption.Password;
			_cmbServerSide.SelectedItem = S3Options.Instance.SSEKeyType;
			UpdateEnabled(null, EventArgs.Empty);
		}

		public override bool Apply()
		{
			// Checked before anything is stored, so refused values leave the settings as they were.
			if (_chkEncryption.Checked && !string.Equals(_txtPassword.Text, _txtPasswordRepeat.Text))
				throw new Exception(Resources.strPasswordsDoNotMatch);

			EncryptionSettings encryption = OptionsFactory.Factory.Serializer.AdvancedOptions.EncryptionSettings;
			OptionsFactory.Factory.Serializer.AdvancedOptions.UseCompression = _chkCompression.Checked;
			encryption.UseEncryption = _chkEncryption.Checked;
			encryption.Algorithm = (EncryptionAlgorithm)_cmbAlgorithm.SelectedItem;
			encryption.KeySize = (int)_cmbKeySize.SelectedItem;
			encryption.Password = _txtPassword.Text;
			S3Options.Instance.SSEKeyType = (ServerSideEncryption)_cmbServerSide.SelectedItem;
			return true;
		}

		private void OnAlgorithmChanged(object sender, EventArgs e)
		{
			object keySize = _cmbKeySize.SelectedItem;
			_cmbKeySize.Items.Clear();
			foreach (int size in (EncryptionAlgorithm)_cmbAlgorithm.SelectedItem == EncryptionAlgorithm.TripleDes ? s_tripleDesKeySizes : s_aesKeySizes)
			{
				_cmbKeySize.Items.Add(size);
			}
			_cmbKeySize.SelectedItem = keySize;
			if (_cmbKeySize.SelectedIndex < 0)
			{
				_cmbKeySize.SelectedIndex = _cmbKeySize.Items.Count - 1;
			}
		}

		private void UpdateEnabled(object sender, EventArgs e)
		{
			_lblAlgorithm.Enabled = _cmbAlgorithm.Enabled = _lblKeySize.Enabled = _cmbKeySize.Enabled = _chkEncryption.Checked;
			_lblPassword.Enabled = _txtPassword.Enabled = _lblPasswordRepeat.Enabled = _txtPasswordRepeat.Enabled = _chkEncryption.Checked;
		}

		private void InitializeComponent()
		{
			_chkCompression = new CheckBox();
			_chkEncryption = new CheckBox();
			_lblAlgorithm = new Label();
			_cmbAlgorithm = new ComboBox();
			_lblKeySize = new Label();
			_cmbKeySize = new ComboBox();
			_lblPassword = new Label();
			_txtPassword = new TextBox();
			_lblPasswordRepeat = new Label();
			_txtPasswordRepeat = new TextBox();
			_lblServerSide = new Label();
			_cmbServerSide = new ComboBox();
			SuspendLayout();
			titleLabel.Text = "Compression and encryption";
			_chkCompression.Location = new Point(16, 56);
			_chkCompression.Size = new Size(400, 20);
			_chkCompression.Text = "Compress files before upload";
			_chkCompression.Name = "_chkCompression";
			_chkEncryption.Location = new Point(16, 82);
			_chkEncryption.Size = new Size(400, 20);
			_chkEncryption.Text = "Encrypt files on this computer before upload";
			_chkEncryption.Name = "_chkEncryption";
			_chkEncryption.CheckedChanged += UpdateEnabled;
			_lblAlgorithm.Location = new Point(32, 110);
			_lblAlgorithm.Size = new Size(120, 20);
			_lblAlgorithm.Text = "Algorithm:";
			_cmbAlgorithm.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbAlgorithm.Items.AddRange(new object[] { EncryptionAlgorithm.Aes, EncryptionAlgorithm.TripleDes });
			_cmbAlgorithm.Location = new Point(160, 107);
			_cmbAlgorithm.Size = new Size(110, 21);
			_cmbAlgorithm.Name = "_cmbAlgorithm";
			_cmbAlgorithm.SelectedIndexChanged += OnAlgorithmChanged;
			_lblKeySize.Location = new Point(280, 110);
			_lblKeySize.Size = new Size(60, 20);
			_lblKeySize.Text = "Key size:";
			_cmbKeySize.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbKeySize.Location = new Point(344, 107);
			_cmbKeySize.Size = new Size(70, 21);
			_cmbKeySize.Name = "_cmbKeySize";
			_lblPassword.Location = new Point(32, 140);
			_lblPassword.Size = new Size(120, 20);
			_lblPassword.Text = "Password:";
			_txtPassword.Location = new Point(160, 138);
			_txtPassword.Size = new Size(200, 20);
			_txtPassword.UseSystemPasswordChar = true;
			_txtPassword.Name = "_txtPassword";
			_lblPasswordRepeat.Location = new Point(32, 166);
			_lblPasswordRepeat.Size = new Size(120, 20);
			_lblPasswordRepeat.Text = "Repeat password:";
			_txtPasswordRepeat.Location = new Point(160, 164);
			_txtPasswordRepeat.Size = new Size(200, 20);
			_txtPasswordRepeat.UseSystemPasswordChar = true;
			_txtPasswordRepeat.Name = "_txtPasswordRepeat";
			_lblServerSide.Location = new Point(16, 204);
			_lblServerSide.Size = new Size(140, 20);
			_lblServerSide.Text = "S3 encryption at rest:";
			_cmbServerSide.DropDownStyle = ComboBoxStyle.DropDownList;
			_cmbServerSide.Items.AddRange(new object[] { ServerSideEncryption.None, ServerSideEncryption.AWSManaged, ServerSideEncryption.KMSManaged });
			_cmbServerSide.Location = new Point(160, 201);
			_cmbServerSide.Size = new Size(150, 21);
			_cmbServerSide.Name = "_cmbServerSide";
			Controls.AddRange(new Control[] { _chkCompression, _chkEncryption, _lblAlgorithm, _cmbAlgorithm, _lblKeySize, _cmbKeySize,
				_lblPassword, _txtPassword, _lblPasswordRepeat, _txtPasswordRepeat, _lblServerSide, _cmbServerSide });
			Name = "CompressionEncryptionOptions";
			Size = new Size(440, 280);
			ResumeLayout(false);
		}
	}
}
