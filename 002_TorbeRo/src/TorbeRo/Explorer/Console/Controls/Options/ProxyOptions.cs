using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Options;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// Proxy page: no proxy, the system proxy, or a given address and port, with optional
	/// credentials; stored in the settings file's Proxy section.
	/// </summary>
	public class ProxyOptions : BaseOptions
	{
		private CheckBox _chkUseProxy;
		private RadioButton _rbDefault;
		private RadioButton _rbCustom;
		private Label _lblAddress;
		private TextBox _txtAddress;
		private Label _lblPort;
		private NumericUpDown _numPort;
		private CheckBox _chkAuthentication;
		private Label _lblUser;
		private TextBox _txtUser;
		private Label _lblPassword;
		private TextBox _txtPassword;
		private Label _lblDomain;
		private TextBox _txtDomain;

		public ProxyOptions()
		{
			InitializeComponent();
		}

		public override void PreInit()
		{
			Proxer proxer = OptionsFactory.Factory.Serializer.Proxer;
			_chkUseProxy.Checked = proxer.UseProxy;
			_rbDefault.Checked = proxer.UseDefault;
			_rbCustom.Checked = !proxer.UseDefault;
			_txtAddress.Text = proxer.Address;
			_numPort.Value = Math.Max(_numPort.Minimum, Math.Min(_numPort.Maximum, proxer.Port));
			_chkAuthentication.Checked = proxer.UseAuthentication;
			_txtUser.Text = proxer.User;
			_txtPassword.Text = proxer.Password;
			_txtDomain.Text = proxer.Domain;
			UpdateEnabled(null, EventArgs.Empty);
		}

		public override bool Apply()
		{
			Proxer proxer = OptionsFactory.Factory.Serializer.Proxer;
			proxer.UseProxy = _chkUseProxy.Checked;
			proxer.UseDefault = _rbDefault.Checked;
			proxer.Address = _txtAddress.Text.Trim();
			proxer.Port = (int)_numPort.Value;
			proxer.UseAuthentication = _chkAuthentication.Checked;
			proxer.User = _txtUser.Text;
			proxer.Password = _txtPassword.Text;
			proxer.Domain = _txtDomain.Text;
			return true;
		}

		private void UpdateEnabled(object sender, EventArgs e)
		{
			bool custom = _chkUseProxy.Checked && _rbCustom.Checked;
			_rbDefault.Enabled = _rbCustom.Enabled = _chkAuthentication.Enabled = _chkUseProxy.Checked;
			_lblAddress.Enabled = _txtAddress.Enabled = _lblPort.Enabled = _numPort.Enabled = custom;
			bool credentials = _chkUseProxy.Checked && _chkAuthentication.Checked;
			_lblUser.Enabled = _txtUser.Enabled = _lblPassword.Enabled = _txtPassword.Enabled = _lblDomain.Enabled = _txtDomain.Enabled = credentials;
		}

		private void InitializeComponent()
		{
			_chkUseProxy = new CheckBox();
			_rbDefault = new RadioButton();
			_rbCustom = new RadioButton();
			_lblAddress = new Label();
			_txtAddress = new TextBox();
			_lblPort = new Label();
			_numPort = new NumericUpDown();
			_chkAuthentication = new CheckBox();
			_lblUser = new Label();
			_txtUser = new TextBox();
			_lblPassword = new Label();
			_txtPassword = new TextBox();
			_lblDomain = new Label();
			_txtDomain = new TextBox();
			SuspendLayout();
			titleLabel.Text = "Proxy server";
			_chkUseProxy.Location = new Point(16, 56);
			_chkUseProxy.Size = new Size(400, 20);
			_chkUseProxy.Text = "Connect through a proxy server";
			_chkUseProxy.Name = "_chkUseProxy";
			_chkUseProxy.CheckedChanged += UpdateEnabled;
			_rbDefault.Location = new Point(32, 80);
			_rbDefault.Size = new Size(380, 20);
			_rbDefault.Text = "Use the system proxy settings";
			_rbDefault.Name = "_rbDefault";
			_rbCustom.Location = new Point(32, 104);
			_rbCustom.Size = new Size(380, 20);
			_rbCustom.Text = "Use this proxy server:";
			_rbCustom.Name = "_rbCustom";
			_rbCustom.CheckedChanged += UpdateEnabled;
			_lblAddress.Location = new Point(48, 132);
			_lblAddress.Size = new Size(70, 20);
			_lblAddress.Text = "Address:";
			_txtAddress.Location = new Point(120, 130);
			_txtAddress.Size = new Size(170, 20);
			_txtAddress.Name = "_txtAddress";
			_lblPort.Location = new Point(300, 132);
			_lblPort.Size = new Size(40, 20);
			_lblPort.Text = "Port:";
			_numPort.Location = new Point(342, 130);
			_numPort.Size = new Size(70, 20);
			_numPort.Minimum = 1;
			_numPort.Maximum = 65535;
			_numPort.Value = 80;
			_numPort.Name = "_numPort";
			_chkAuthentication.Location = new Point(32, 164);
			_chkAuthentication.Size = new Size(380, 20);
			_chkAuthentication.Text = "The proxy server requires a user name and password";
			_chkAuthentication.Name = "_chkAuthentication";
			_chkAuthentication.CheckedChanged += UpdateEnabled;
			_lblUser.Location = new Point(48, 192);
			_lblUser.Size = new Size(70, 20);
			_lblUser.Text = "User:";
			_txtUser.Location = new Point(120, 190);
			_txtUser.Size = new Size(170, 20);
			_txtUser.Name = "_txtUser";
			_lblPassword.Location = new Point(48, 218);
			_lblPassword.Size = new Size(70, 20);
			_lblPassword.Text = "Password:";
			_txtPassword.Location = new Point(120, 216);
			_txtPassword.Size = new Size(170, 20);
			_txtPassword.UseSystemPasswordChar = true;
			_txtPassword.Name = "_txtPassword";
			_lblDomain.Location = new Point(48, 244);
			_lblDomain.Size = new Size(70, 20);
			_lblDomain.Text = "Domain:";
			_txtDomain.Location = new Point(120, 242);
			_txtDomain.Size = new Size(170, 20);
			_txtDomain.Name = "_txtDomain";
			Controls.AddRange(new Control[] { _chkUseProxy, _rbDefault, _rbCustom, _lblAddress, _txtAddress, _lblPort, _numPort,
				_chkAuthentication, _lblUser, _txtUser, _lblPassword, _txtPassword, _lblDomain, _txtDomain });
			Name = "ProxyOptions";
			Size = new Size(440, 280);
			ResumeLayout(false);
		}
	}
}
