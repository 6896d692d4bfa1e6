using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TorbeRo.Base;

namespace TorbeRo.Explorer.Console.Controls
{
	/// <summary>
	/// A "bucket/path" of an account: typed, or a bucket picked from the account's buckets, which
	/// LoadBuckets loads in the background (the loaded handler runs when they are in). While it loads
	/// (SetLoading) the control is disabled.
	/// </summary>
	public class SelectBucketAndPath : UserControl
	{
		private readonly ComboBox m_path;
		private CloudAccount m_account;
		private EventHandler m_loaded;

		public SelectBucketAndPath()
		{
			m_path = new ComboBox { Name = "pathComboBox", Dock = DockStyle.Fill };
			Controls.Add(m_path);
			Height = m_path.Height;
		}

		/// <summary>
		/// Whether only a listed bucket may be chosen (no path typed).
		/// </summary>
		public void SetListOnly(bool listOnly)
		{
			m_path.DropDownStyle = listOnly ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
		}

		/// <summary>
		/// Disables the control while its buckets load.
		/// </summary>
		public void SetLoading(bool loading)
		{
			Enabled = !loading;
		}

		/// <summary>
		/// The account whose buckets are offered; the path is cleared.
		/// </summary>
		public void SetAccount(CloudAccount account)
		{
			m_account = account;
			m_path.Items.Clear();
			m_path.Text = string.Empty;
		}

		public void SetPath(string path)
		{
			m_path.Text = path ?? string.Empty;
		}

		public string GetPath()
		{
			return m_path.Text;
		}

		/// <summary>
		/// Runs when the path changes.
		/// </summary>
		public void AddPathChanged(EventHandler handler)
		{
			m_path.TextChanged += handler;
		}

		/// <summary>
		/// Runs when the buckets are loaded.
		/// </summary>
		public void AddLoaded(EventHandler handler)
		{
			m_loaded += handler;
		}

		/// <summary>
		/// Loads the account's buckets; the path typed stays.
		/// </summary>
		public void LoadBuckets()
		{
			if (m_account == null)
				return;
			SetLoading(true);
			var worker = new BackgroundWorker();
			CloudAccount account = m_account;
			worker.DoWork += (s, e) => e.Result = account.ConnectedBucket.GetItems().Select(item => item.Name).ToArray();
			worker.RunWorkerCompleted += (s, e) =>
			{
				string text = m_path.Text;
				if (e.Error == null && account == m_account)
				{
					m_path.Items.Clear();
					m_path.Items.AddRange((object[])e.Result);
				}
				m_path.Text = text;
				SetLoading(false);
				if (m_loaded != null)
					m_loaded(this, EventArgs.Empty);
			};
			worker.RunWorkerAsync();
		}
	}
}
