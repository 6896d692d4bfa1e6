/*
 * Watches one file and uploads a snapshot of it after it changes. The watched file is the first
 * item of the request, and a FileSystemWatcher on its folder, filtered to its name, starts a
 * one-second timer on each change or rename. When a tick finds nothing in progress, it drops the
 * timer and copyWorker copies the file to a free temporary name in the same folder. A successful
 * copy is queued as a Copy command to the request's destination. When that command completes,
 * deleteWorker removes the copy and clears isProcessing. A failed copy restarts the timer.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using TorbeRo.Client.Command;
using TorbeRo.Explorer.Console;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Client.Command.CommandQueue;
using TorbeRo.Client.Options;
using System.ComponentModel;
using System.IO;

public class LogFileRoller
{
    #region Private Fields

    /// <summary>
    /// Each upload reuses the source folder, destination and user data of this request.
    /// </summary>
    private readonly CommandRequest data;
    private readonly IShellItem sourceFile;
    /// <summary>
    /// Null means no wait is pending. The field is set from watcher events and cleared on the timer
    /// thread.
    /// </summary>
    private volatile Timer timer;
    /// <summary>
    /// This is non-null while an upload is queued, and OnTimer waits as long as it is set.
    /// </summary>
    private AclOptions2 queueItem;
    private readonly BackgroundWorker copyWorker;
    private readonly BackgroundWorker deleteWorker;
    private string tempFileName;
    /// <summary>
    /// This is true from the tick that starts a round until the copy fails or the temporary copy
    /// has been deleted.
    /// </summary>
    private Boolean isProcessing;
    private readonly object timerLock = new object();

    #endregion Private Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="LogFileRoller"/> class.
    /// </summary>
    public LogFileRoller(CommandRequest data)
    {
        ConsoleForm.BackupMode = true;

        this.data = data;

        // Only the first item is watched, and the cast throws if that item is not an IShellItem.
        this.sourceFile = (IShellItem)data.GetItems()[0];

        // The filter is the exact file name, so only that file in the source folder raises events.
        FileSystemWatcher watcher = new FileSystemWatcher(data.GetSourceFolder().Path, sourceFile.Name);

        watcher.Changed += new FileSystemEventHandler(OnFileChanged);
        watcher.Renamed += new RenamedEventHandler(OnFileRenamed);

        watcher.IncludeSubdirectories = false;
        watcher.EnableRaisingEvents = true;

        ErrorLogger.Info7(string.Format(TextData.StringTable.WatchStartedMessage(), sourceFile.Name));

        this.copyWorker = new BackgroundWorker();

        this.copyWorker.DoWork += new DoWorkEventHandler(CopyToTemp);
        this.copyWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnCopyCompleted);

        this.deleteWorker = new BackgroundWorker();
        this.deleteWorker.DoWork += new DoWorkEventHandler(DeleteTempCopy);
        this.deleteWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnDeleteCompleted);
    }


    #endregion Constructors

    #region Private Methods

    private void StartTimer()
    {
        ErrorLogger.Info7(string.Format(TextData.StringTable.FileChangedMessage(), sourceFile.Name));

        lock (this.timerLock)
        {
            // Only one timer exists at a time. For example, changes at 0, 200 and 500 ms share the
            // first timer, and its first tick at 1000 ms leads to a single upload.
            if (this.timer == null)
            {
                // The timer first fires after 1000 ms and then every 1000 ms, so a tick that
                // returns early because work is busy is retried a second later.
                this.timer = new Timer(new TimerCallback(OnTimer), null, 1000, 1000);
            }
        }
    }

    private void StartUpload()
    {
        ErrorLogger.Info7(string.Format(TextData.StringTable.UploadStartedMessage(), sourceFile.Name));

        // The uploaded item is the temporary copy, not the watched file, which may still be
        // changing.
        CommandRequest commandData = new CommandRequest(new List<StorageItem>() { new IShellItem(PhysicalFileSettings.Default, null, Path.Combine(this.data.GetSourceFolder().Path, this.tempFileName)) },
            CommandType.Copy, this.data.GetSourceFolder(), this.data.GetDestination(), this.data.GetUserData());
        commandData.SetRoot(this.sourceFile.Name);

        CommandHandler handler = OptionsFactory.Factory.GetCommandFactory(commandData.GetCommandType(), commandData.GetSourceFolder(), commandData.GetDestination());

        // Setting queueItem keeps OnTimer from starting another round until OnCommandCompleted
        // clears it.
        this.queueItem = CommandDispatcher.GetInstance().Enqueue(handler, commandData, false);
        this.queueItem.AddCompleted(new EventHandler<CommandCompletedEventArgs>(OnCommandCompleted));
        this.queueItem.AddStatusChanged(new CommandStatusHandler(OnStatusChanged));
    }

    private void DeleteTempCopy(object sender, DoWorkEventArgs e)
    {
        string commandFilePath = Path.Combine(this.data.GetSourceFolder().Path, this.tempFileName);
        ErrorLogger.Info7(string.Format(TextData.StringTable.DeletingCopyMessage(), commandFilePath));
        
        // An exception here reaches OnDeleteCompleted through e.Error.
        File.Delete(commandFilePath);
    }

    private void OnDeleteCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // The flag is cleared whether or not the delete succeeded, so the next change can start a
        // new round.
        this.isProcessing = false;

        if (e.Error != null)
        {
            ErrorLogger.Error6(TextData.StringTable.DeleteFailedMessage(), e.Error);
        }
    }

    private void CopyToTemp(object sender, DoWorkEventArgs e)
    {
        // Candidate names are tried in order: the name with the suffix, then with 1 appended, then
        // 2, and so on. If the first two candidates exist, the name ending in 2 is used.
        this.tempFileName = this.sourceFile.Name + TextData.StringTable.CopySuffix();

        int i = 1;
        while (File.Exists(Path.Combine(this.data.GetSourceFolder().Path, this.tempFileName)))
        {
            this.tempFileName = this.sourceFile.Name + TextData.StringTable.CopySuffix() + i;
            i++;
        }

        ErrorLogger.Info7(string.Format(TextData.StringTable.CopyingMessage(), this.sourceFile.Name, this.tempFileName));

        // File.Copy without overwrite throws if the target has appeared since the check, and the
        // error goes to OnCopyCompleted.
        File.Copy(this.sourceFile.Path, Path.Combine(this.data.GetSourceFolder().Path, this.tempFileName));
    }

    private void OnCopyCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        if (e.Error != null)
        {
            // After a failed copy the round is released and the timer restarted, so the copy is
            // tried again in a second.
            ErrorLogger.Error6(TextData.StringTable.CopyFailedMessage(), e.Error);
            this.isProcessing = false;
            StartTimer();
            return;
        }

        StartUpload();
    }

    #region Event Handlers

    private void OnTimer(object state)
    {
        // If any stage is still busy, the tick returns and leaves the timer running, so the check
        // repeats a second later.
        if (this.copyWorker.IsBusy)
        {
            return;
        }

        if (this.queueItem != null)
        {
            return;
        }

        if (this.deleteWorker.IsBusy)
        {
            return;
        }

        if (this.isProcessing)
        {
            return;
        }

        // Callbacks of a System.Threading.Timer that are already queued can still run after
        // Dispose, and setting this flag first makes them return.
        this.isProcessing = true;

        // The timer field is nulled so the next change event creates a fresh timer.
        Timer elapsedTimer = this.timer;
        this.timer = null;
        if (elapsedTimer != null)
        {
            elapsedTimer.Dispose();
        }

        this.copyWorker.RunWorkerAsync();
    }

    private void OnFileRenamed(object sender, RenamedEventArgs e)
    {
        // A rename counts only when the new name equals the watched name exactly; the comparison
        // is ordinal and case-sensitive.
        if (!e.Name.Equals(sourceFile.Name))
        {
            return;
        }

        StartTimer();
    }

    private void OnFileChanged(object sender, FileSystemEventArgs e)
    {
        StartTimer();
    }

    private void OnStatusChanged(object sender, QueueItemChangedEventArgs e)
    {
        // When the arguments or their item are null, the logged status defaults to Queued.
        QueueItemStatus status = QueueItemStatus.Queued;
        if (e != null && e.GetItem() != null)
        {
            status = e.GetItem().GetStatus();
        }

        ErrorLogger.Info7(string.Format(TextData.StringTable.StatusChangedMessage(), sourceFile.Path, status));
    }

    private void OnCommandCompleted(object sender, CommandCompletedEventArgs e)
    {
        ErrorLogger.Info7(string.Format(TextData.StringTable.CommandCompletedMessage(), sourceFile.Path, e.GetResult()));

        // Only the first completion for a queued item starts the delete. Clearing queueItem lets
        // OnTimer go ahead once the delete has finished and isProcessing is cleared.
        if (this.queueItem != null)
        {
            this.queueItem = null;
            this.deleteWorker.RunWorkerAsync();
        }
    }

    #endregion Event Handlers

    #endregion Private Methods
}
