using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using TorbeRo.Client.Command;
using TorbeRo.Explorer.Console.Utils;

namespace TorbeRo.Explorer.Console.Dialogs
{
	/// <summary>
	/// Progress form.
	/// </summary>
	public class ProgressForm : Form
	{
		private static readonly string strOk = Properties.Resources.strClose;
		private static readonly string strCancel = Properties.Resources.strCancel;
		private static readonly string strYes = Properties.Resources.strYes;
		private static readonly string strNo = Properties.Resources.strNo;
		private static readonly string strDetailsOpen = Properties.Resources.strDetailsOpen;
		private static readonly string strDetailsClose = Properties.Resources.strDetailsClose;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressForm"/> class.
		/// </summary>
		public ProgressForm()
		{
			this.InitializeComponent();
			this.Init();
		}

		#region Private Methods

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.yesButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.procListView = new System.Windows.Forms.ListView();
			this.procName = new System.Windows.Forms.ColumnHeader();
			this.procProgress = new System.Windows.Forms.ColumnHeader();
			this.imgList = new System.Windows.Forms.ImageList(this.components);
			this.closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(180)))), ((int)(((byte)(206)))));
			this.progressBar1.Name = "progressBar1";
			// 
			// descriptionLabel
			// 
			resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
			this.descriptionLabel.Name = "descriptionLabel";
			// 
			// yesButton
			// 
			resources.ApplyResources(this.yesButton, "yesButton");
			this.yesButton.BackColor = System.Drawing.SystemColors.Control;
			this.yesButton.Name = "yesButton";
			this.yesButton.UseVisualStyleBackColor = true;
			this.yesButton.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// procListView
			// 
			resources.ApplyResources(this.procListView, "procListView");
			this.procListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.procName,
            this.procProgress});
			this.procListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.procListView.Name = "procListView";
			this.procListView.SmallImageList = this.imgList;
			this.procListView.UseCompatibleStateImageBehavior = false;
			this.procListView.View = System.Windows.Forms.View.Details;
			this.procListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.procListViewMouseDoubleClick);
			this.procListView.Resize += new System.EventHandler(this.procListSizeChanged);
			// 
			// procName
			// 
			resources.ApplyResources(this.procName, "procName");
			// 
			// procProgress
			// 
			resources.ApplyResources(this.procProgress, "procProgress");
			// 
			// imgList
			// 
			this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
			this.imgList.TransparentColor = System.Drawing.Color.Transparent;
			this.imgList.Images.SetKeyName(0, "wait.ico");
			this.imgList.Images.SetKeyName(1, "playback_play.ico");
			this.imgList.Images.SetKeyName(2, "check.ico");
			this.imgList.Images.SetKeyName(3, "error.ico");
			// 
			// closeButton
			// 
			resources.ApplyResources(this.closeButton, "closeButton");
			this.closeButton.BackColor = System.Drawing.SystemColors.Control;
			this.closeButton.Name = "closeButton";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.yesButton_Click);
			this.AcceptButton = this.closeButton;
			// 
			// ProgressForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.yesButton;
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.procListView);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.yesButton);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.progressBar1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressForm";
			this.ShowInTaskbar = false;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.progressForm_FormClosed);
			this.ResumeLayout(false);
		}

		#endregion

		#region Private Static Methods

		private static ListViewItem CreateListViewItem(ICloudCommand entry)
		{
			return new ListViewItem(BrowserLauncher.DescribeCommand(entry), 0) { SubItems = { string.Format(Properties.Resources.strPercents, 0) } };
		}

		#endregion

		#region Private Fields

		private List<ICloudCommand> m_operations;
		private long m_TotalSize;
		private bool m_IsPrepared;
		private bool m_IsCancelled = false;
		private bool m_IsDetailsLargeMode = false;
		private bool m_bUseFileProgress = false;
		private JobRunner workerOperations;
		private ProgressState m_currentState;

		private readonly Dictionary<ICloudCommand, ListViewItem> m_FilesToItems = new Dictionary<ICloudCommand, ListViewItem>();
		private long m_sessionTotal;
		private bool m_IsSessionCalculating = true;
		private System.Windows.Forms.Timer secondTimer;
		private TimeSpan m_Estimated;
		private IContainer components;
		private ProgressBar progressBar1;
		private Label descriptionLabel;
		private Button yesButton;
		private Button cancelButton;
		private ListView procListView;
		private Button closeButton;
		private ImageList imgList;
		private ManualResetEvent resetEvent = new ManualResetEvent(false);
		private ColumnHeader procName;
		private ColumnHeader procProgress;
		private bool Error;

		/// <summary>
		/// Gets the value that represents the current position of a progress bar.
		/// </summary>
		public int GetProgressValue() { return progressBar1.Value; }

		/// <summary>
		/// Sets a flag which indicates whether to show the details button.
		/// </summary>
		[DefaultValue(true)]
		public bool DetailsButtonVisible
		{
			set { cancelButton.Visible = value; }
		}

		/// <summary>
		/// Gets the operations list.
		/// </summary>
		public List<ICloudCommand> GetTransferItems()
		{
			return m_operations;
		}

		/// <summary>
		/// Sets the operations list.
		/// </summary>
		public void SetTransferItems(List<ICloudCommand> value)
		{
			m_operations = value;

			this.LockProcListView();

			this.AddToFileList(value);
			this.UpdateDescriptionLabel(this.GetFirstOperation(value));
		}

		/// <summary>
		/// Gets the total size.
		/// </summary>
		public long GetTotalBytes() { return m_TotalSize; }

		/// <summary>
		/// Sets the total size.
		/// </summary>
		public void SetTotalBytes(long value) { m_TotalSize = value; }

		/// <summary>
		/// Gets a value indicating whether to use file progress.
		/// </summary>
		public bool GetShowSizes()
		{
			return m_bUseFileProgress;
		}

		/// <summary>
		/// Sets a value indicating whether to use file progress.
		/// </summary>
		public void SetShowSizes(bool value)
		{
			m_bUseFileProgress = value;
		}

		/// <summary>
		/// Gets a value indicating whether the operations may be started from this form.
		/// </summary>
		public bool GetIsPrepared()
		{
			return m_IsPrepared;
		}

		/// <summary>
		/// Sets a value indicating whether the operations may be started from this form.
		/// </summary>
		public void SetIsPrepared(bool value)
		{
			m_IsPrepared = value;
		}

		#endregion

		#region Private Methods

		private void LockProcListView()
		{
			if (this.procListView.InvokeRequired)
			{
				// It's on a different thread, so use Invoke
				this.procListView.Invoke(new MethodInvoker(delegate
				{
					this.procListView.Items.Clear();
					this.m_FilesToItems.Clear();
				}));
				return;
			}

			this.procListView.Items.Clear();
			this.m_FilesToItems.Clear();
		}

		private string GetFirstOperation(List<ICloudCommand> operations)
		{
			if (!this.GetShowSizes())
			{
				return BrowserLauncher.DescribeCommands(operations);
			}

			return BrowserLauncher.DescribeCommands(operations, this.GetTotalBytes());
		}

		private void AddToFileList(IEnumerable<ICloudCommand> operations)
		{
			foreach (var entry in operations)
			{
				if (this.procListView.InvokeRequired)
				{
					// It's on a different thread, so use Invoke
					this.procListView.Invoke(new MethodInvoker(delegate
					{
						var lvi = this.procListView.Items.Add(CreateListViewItem(entry));
						this.m_FilesToItems.Add(entry, lvi);
					}));
					entry.UserInputRequested += this.OnUserInputRequested;
				}
				else
				{
					var lvi = this.procListView.Items.Add(CreateListViewItem(entry));
					this.m_FilesToItems.Add(entry, lvi);
					entry.UserInputRequested += this.OnUserInputRequested;
				}
			}
		}

		private void UpdateDescriptionLabel(string text)
		{
			if (this.descriptionLabel.InvokeRequired)
			{
				// It's on a different thread, so use Invoke
				this.descriptionLabel.Invoke(new MethodInvoker(delegate { this.descriptionLabel.Text = text; }));
			}
			else
			{
				this.descriptionLabel.Text = text;
			}
		}

		private void UpdateProgressBar(int process)
		{
			if (this.progressBar1.Style != ProgressBarStyle.Marquee)
			{
				this.progressBar1.Value = process;
			}
		}

		private void SetProgressBarStyle(ICloudCommand operation)
		{
			ProgressBarStyle progressBarStyle = ProgressBarStyle.Marquee;

			if (operation.Source is CountedItem)
			{
				progressBarStyle = ProgressBarStyle.Marquee;
			}
			else if (operation.Destination is CountedItem)
			{
				progressBarStyle = ProgressBarStyle.Blocks;
			}

			this.progressBar1.Style = progressBarStyle;
		}

		private void Init()
		{
			this.progressBar1.Value = 0;
			this.Text = Console.Options.OptionsFactory.ProductName;
			this.Icon = Console.Options.OptionsFactory.ProductIcon;

			this.secondTimer = new System.Windows.Forms.Timer();
			this.secondTimer.Interval = 1000;
			this.secondTimer.Tick += this.timer_Tick;
		}

		private void StopSecondTimer()
		{
			this.secondTimer.Stop();
			this.secondTimer.Dispose();
		}

		private void SetMode(ProgressState state)
		{
			this.m_currentState = state;

			switch (state)
			{
				case ProgressState.Confirm:
					this.yesButton.Text = strNo;
					this.closeButton.Visible = true;
					this.closeButton.Text = strYes;
					this.closeButton.Focus();
					this.progressBar1.Visible = false;
					break;

				case ProgressState.Running:
					this.yesButton.Text = strCancel;
					this.yesButton.Focus();
					this.closeButton.Visible = false;
					this.progressBar1.Visible = true;
					break;

				case ProgressState.Finished:
					this.yesButton.Text = strOk;
					this.yesButton.Focus();
					this.closeButton.Visible = false;
					this.progressBar1.Visible = true;
					break;

				default:
					break;
			}
		}

		private void CloseForms()
		{
			if (this.workerOperations != null)
			{
				this.workerOperations.CancelWork();
			}

			if (this.m_IsCancelled)
			{
				this.DialogResult = DialogResult.No;
			}
			else
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			using (var graphics = this.CreateGraphics())
			{
				// DPI set LargeIcons. 96Dpi is base value.
				var coef = graphics.DpiY / 96;
				this.Height = this.m_IsDetailsLargeMode ? (int)(132 * coef) : (int)(300 * coef);
				this.MinimumSize = this.m_IsDetailsLargeMode ? new Size(this.MinimumSize.Width, (int)(132 * coef)) : new Size(this.MinimumSize.Width, (int)(300 * coef));
				this.MaximumSize = this.m_IsDetailsLargeMode ? new Size(this.MaximumSize.Width, (int)(132 * coef)) : new Size(this.MaximumSize.Width, (int)(600 * coef));
				this.procListView.Height = this.ClientSize.Height - this.procListView.Top - ((int)(11 * coef));
				this.m_IsDetailsLargeMode = !this.m_IsDetailsLargeMode;
				this.cancelButton.Text = this.m_IsDetailsLargeMode ? strDetailsClose : strDetailsOpen;
				this.OnPaint(new PaintEventArgs(graphics, this.ClientRectangle));
			}
		}

		private void yesButton_Click(object sender, EventArgs e)
		{
			if (this.m_operations.Count > 0)
			{
				if (!this.m_IsPrepared)
				{
					this.DialogResult = DialogResult.Retry;
				}
				else
				{
					this.SetMode(ProgressState.Running);

					this.workerOperations = new JobRunner();
					this.workerOperations.WorkCompleted += new RunWorkerCompletedEventHandler(this.OperationsProcessCompleted);
					this.workerOperations.ProgressChanged += new ProgressChangedEventHandler(this.ProcessChanged);
					this.workerOperations.SpeedCounter = new SpeedCounter(this.GetTotalBytes());
					this.SetProgressBarStyle(this.GetTransferItems()[0]);
					this.workerOperations.Start(this.GetTransferItems());

					this.secondTimer.Start();
				}
			}
			else
			{
				this.DialogResult = DialogResult.Yes;
			}
		}

		private void cancelBtn_Click(object sender, EventArgs e)
		{
			if (this.m_currentState == ProgressState.Running)
			{
				this.CloseForms();
			}
			else if (this.m_currentState == ProgressState.Finished)
			{
				this.DialogResult = DialogResult.Ignore;
			}
			else
			{
				this.DialogResult = DialogResult.No;
			}
		}

		private void ProcessChanged(object reporter, ProgressChangedEventArgs e)
		{
			// The runner's threads report too; Mono draws safely only from the form's own thread.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ProgressChangedEventHandler(this.ProcessChanged), reporter, e);
				return;
			}

			this.UpdateProgressBar(e.ProgressPercentage);

			var state = (JobProgress)e.UserState;

			if (state.Bytes != 0 && this.m_IsSessionCalculating)
			{
				this.m_sessionTotal = state.Bytes;
				this.m_Estimated = state.Elapsed;
				this.m_IsSessionCalculating = false;
			}

			switch (state.Operation)
			{
				case OperationType.Start:
				case OperationType.Progress:
					{
						this.m_FilesToItems[state.Target].ImageIndex = 1;
						this.m_FilesToItems[state.Target].SubItems[1].Text = string.Format(Properties.Resources.strPercents, state.Percent);
						this.descriptionLabel.Text = BrowserLauncher.DescribeProgress(state, this.m_FilesToItems[state.Target].Index + 1, this.m_FilesToItems.Count, e.ProgressPercentage, this.m_sessionTotal, this.m_Estimated);
						break;
					}

				case OperationType.Finish:
					if (state.Target.LastError == null)
					{
						this.m_FilesToItems[state.Target].ImageIndex = 2;
						this.m_FilesToItems[state.Target].SubItems[1].Text = string.Format(Properties.Resources.strPercents, state.Percent);
						this.descriptionLabel.Text = BrowserLauncher.DescribeProgress(state, this.m_FilesToItems[state.Target].Index + 1, this.m_FilesToItems.Count, e.ProgressPercentage, this.m_sessionTotal, this.m_Estimated);
					}
					else
					{
						this.Error = true;
						this.m_FilesToItems[state.Target].ImageIndex = 3;
						this.m_FilesToItems[state.Target].Tag = state.Target.LastError;
					}

					break;

				default:
					break;
			}
		}

		private void OperationsProcessCompleted(object reporter, RunWorkerCompletedEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new RunWorkerCompletedEventHandler(this.OperationsProcessCompleted), reporter, e);
				return;
			}

			if (this.Error)
			{
				this.SetMode(ProgressState.Finished);
				this.DetailsButtonVisible = true;
				this.progressBar1.Style = ProgressBarStyle.Blocks;
				this.UpdateProgressBar(0);
				this.descriptionLabel.Text = Properties.Resources.strOperationFailed;
			}
			else
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		private void procListViewMouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Get the mouse Location
			Point mousePos = System.Windows.Forms.Cursor.Position;
			// Adjust the vertical position
			mousePos = new Point(mousePos.X, System.Windows.Forms.Cursor.Position.Y);
			mousePos = this.procListView.PointToClient(mousePos);

			// Perform the hit test
			var hti = this.procListView.HitTest(mousePos);

			if (hti.Item == null)
			{
				return;
			}

			if (hti.Item.Tag != null)
			{
				var ex = (ApplicationException)hti.Item.Tag;
				MessageBox.Show(this, ex.InnerException.Message, Console.Options.OptionsFactory.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void procListSizeChanged(object sender, EventArgs e)
		{
			this.procName.Width = this.procListView.Size.Width - 60;
		}

		private void OnUserInputRequested(object sender, OverwriteRequest args)
		{
			var op = sender as ICloudCommand;

			DialogResult dr = DialogResult.No;
			var suitableForAll = false;
			string fileName = string.Empty;

			if (op != null)
			{
				fileName = op.Source.Name;

				if (ArrayUtils.Contains(op.CommandType, new object[] { CommandType.CreateFolder, CommandType.CreateFile, CommandType.CreateDirectory, CommandType.CopyFromLocal }))
				{
					args.SetResponse(UserResponse.OverwriteAll);
					return;
				}
			}

			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(delegate
				{
					// get user response for error message
					var messageBox = new AdvancedMessageBox();
					messageBox.SetMessage(string.Format(Properties.Resources.strWouldYouLikeToOverwrite, fileName));
					dr = messageBox.ShowDialog(this);
					suitableForAll = messageBox.IsForAll();
					messageBox.Dispose();
				}));
			}
			else
			{
				// get user response for error message
				var messageBox = new AdvancedMessageBox();
				messageBox.SetMessage(string.Format(Properties.Resources.strWouldYouLikeToOverwrite, fileName));
				dr = messageBox.ShowDialog(this);
				suitableForAll = messageBox.IsForAll();
				messageBox.Dispose();
			}

			switch (dr)
			{
				case DialogResult.Yes:
					args.SetResponse(suitableForAll ? UserResponse.OverwriteAll : UserResponse.Overwrite);
					break;
				case DialogResult.No:
					args.SetResponse(suitableForAll ? UserResponse.SkipAll : UserResponse.Skip);
					break;
				default:
					break;
			}
		}

		#endregion Private Methods

		private void timer_Tick(object sender, EventArgs e)
		{
			this.m_IsSessionCalculating = true;
		}

		private void progressForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (this.workerOperations != null)
			{
				this.workerOperations.CancelWork();
			}

			this.StopSecondTimer();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the Form and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// ProgressForm state.
		/// </summary>
		private enum ProgressState
		{
			Confirm,
			Finished,
			Running
		}
	}
}
