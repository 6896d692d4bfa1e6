using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorbeRo.Explorer.Console.Controls.Options
{
	/// <summary>
	/// Base of the option pages: a title with an icon and a line under it, and the page's state.
	/// PreInit shows the stored values; Apply stores the edited ones, or throws with the message
	/// that tells why they are refused.
	/// </summary>
	public abstract class BaseOptions : UserControl, IBackgroundPage
	{
		protected PictureBox optionIcon;
		protected Label titleLabel;
		protected Label headerLabel;

		private bool m_isInit;
		private bool m_isChanged;

		public BaseOptions()
		{
			optionIcon = new PictureBox();
			titleLabel = new Label();
			headerLabel = new Label();
			optionIcon.Location = new Point(8, 8);
			optionIcon.Size = new Size(32, 32);
			optionIcon.Name = "optionIcon";
			titleLabel.Location = new Point(48, 8);
			titleLabel.Size = new Size(380, 32);
			titleLabel.Font = new Font(Font, FontStyle.Bold);
			titleLabel.Name = "titleLabel";
			headerLabel.BorderStyle = BorderStyle.Fixed3D;
			headerLabel.Location = new Point(8, 44);
			headerLabel.Size = new Size(420, 2);
			headerLabel.Name = "headerLabel";
			Controls.Add(optionIcon);
			Controls.Add(titleLabel);
			Controls.Add(headerLabel);
		}

		public string OptionTitle
		{
			get { return titleLabel.Text; }
			set { titleLabel.Text = value; }
		}

		public Image OptionImage
		{
			get { return optionIcon.Image; }
			set { optionIcon.Image = value; }
		}

		public virtual bool IsInit
		{
			get { return m_isInit; }
		}

		public virtual bool IsChanged
		{
			get { return m_isChanged; }
		}

		public void SetInit(bool value)
		{
			m_isInit = value;
		}

		public virtual void MarkChanged(bool value)
		{
			m_isChanged = value;
		}

		/// <summary>
		/// Marks the page as edited, so OK applies it.
		/// </summary>
		protected void OnChanged()
		{
			MarkChanged(true);
		}

		/// <summary>
		/// Shows the stored values; the dialog calls it before the page is first shown. Pages that
		/// read theirs in the background (WorkerDoWork) have none to show before.
		/// </summary>
		public virtual void PreInit()
		{
		}

		/// <summary>
		/// Stores the page's values; false keeps the dialog open.
		/// </summary>
		public abstract bool Apply();

		/// <summary>
		/// Stores the page's values (a properties dialog asks every page).
		/// </summary>
		public virtual void Save()
		{
			Apply();
		}

		/// <summary>
		/// Takes the page's values as stored again: nothing is left to apply.
		/// </summary>
		public virtual void Reload()
		{
			MarkChanged(false);
		}

		/// <summary>
		/// True when the page's changes go into the dialog's request instead of being applied by the
		/// page itself.
		/// </summary>
		public virtual bool IsBusy()
		{
			return false;
		}

		/// <summary>
		/// The request that applies the page's changes; null when it has none of its own.
		/// </summary>
		public virtual CommandRequest CurrentWorker()
		{
			return null;
		}

		/// <summary>
		/// Reads the page's values in the background; the base page has none to read.
		/// </summary>
		public virtual void WorkerDoWork(object sender, DoWorkEventArgs e)
		{
			e.Cancel = ((BackgroundWorker)sender).CancellationPending;
		}

		/// <summary>
		/// Shows what WorkerDoWork read.
		/// </summary>
		public virtual void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (!e.Cancelled)
				SetInit(true);
		}

		public event EventHandler StatusChanged;

		public event EventHandler DataChanged;

		/// <summary>
		/// False, with the message to show, when the page's values are refused.
		/// </summary>
		public virtual bool TryGetMessage(out string message)
		{
			message = null;
			return true;
		}
	}
}
