using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace TorbeRo.Shared.Dialogs
{
	/// <summary>
	/// Runs a slow action (a call to a service) on a worker thread while a small modal window says
	/// so; Cancel closes the window and stops waiting for the action.
	/// </summary>
	public class CancelableWaitForm : Form
	{
		private readonly Label _lblWait;
		private readonly Button _btnCancel;

		private CancelableWaitForm()
		{
			_lblWait = new Label();
			_btnCancel = new Button();
			_lblWait.Location = new Point(12, 16);
			_lblWait.Size = new Size(260, 20);
			_lblWait.Text = "Please wait...";
			_btnCancel.Location = new Point(100, 44);
			_btnCancel.Size = new Size(80, 24);
			_btnCancel.Text = "Cancel";
			_btnCancel.DialogResult = DialogResult.Cancel;
			Controls.Add(_lblWait);
			Controls.Add(_btnCancel);
			CancelButton = _btnCancel;
			ClientSize = new Size(284, 80);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ControlBox = false;
			ShowInTaskbar = false;
		}

		/// <summary>
		/// True when the action finished without error; false when it failed (its message is
		/// shown) or the user cancelled.
		/// </summary>
		public static bool ProcessAction(IWin32Window owner, Action action)
		{
			Exception error = null;
			using (var form = new CancelableWaitForm())
			{
				var thread = new Thread(() =>
				{
					try
					{
						action();
					}
					catch (Exception ex)
					{
						error = ex;
					}
					form.BeginInvoke(new MethodInvoker(() => form.DialogResult = DialogResult.OK));
				});
				thread.IsBackground = true;
				form.Load += (sender, e) => thread.Start();
				if (form.ShowDialog(owner) != DialogResult.OK)
				{
					return false;
				}
			}
			if (error != null)
			{
				MessageBox.Show(owner, error.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}
	}
}
