/*
 * Runs a list of cloud commands in the background, grouped so that commands sharing a target key
 * run one after another on the same thread. Start stores the commands, and StartWorker launches a
 * BackgroundWorker whose DoWork builds a queue of groups and calls TryStartThread once to start an
 * extra thread. DoWork then drains the queue itself and waits until the queue and the extra
 * threads are done. Both paths run commands through ExecuteCommand, which honours pause and
 * cancellation and feeds byte counts into the shared SpeedCounter. Progress reaches callers as
 * JobProgress objects through ProgressChanged, and completion through WorkCompleted and
 * ThreadsFinished.
 */
using System;
using System.Collections.Generic;
using TorbeRo.Client.Command;
using System.ComponentModel;
using System.Threading;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Utils;
using TorbeRo.Explorer.Console.Properties;
using TextData;

/// <summary>
/// Orders runners by ascending ThreadCount, so a runner with 2 threads sorts before one with 5 (2 -
/// 5 = -3). A runner whose stopped flag is still false counts as 0.
/// </summary>
internal class RunnerCountComparer : IComparer<JobRunner>
{
    public int Compare(JobRunner a, JobRunner b)
    {
        return a.ThreadCount - b.ThreadCount;
    }
}


public class JobRunner
{

    private object syncObject = new object();
    List<Thread> threadList = new List<Thread>();

    // the actual queue
    private Queue<List<ICloudCommand>> queue;

    /// <summary>
    /// UserState is a JobProgress. The percent value carries SpeedCounter.Speed when the event
    /// comes through ExecuteCommand, and 100 when Worker raises it directly on its own thread.
    /// </summary>
    public event ProgressChangedEventHandler ProgressChanged;
    public event RunWorkerCompletedEventHandler WorkCompleted;
    public event EventHandler ThreadsFinished;

    private List<ICloudCommand> myCommandList;
    DateTime startTime;
    /// <summary>
    /// Set true before each command runs and cleared after its first progress event, so
    /// SpeedCounter.AddProcceeded can tell a command's first report from later ones.
    /// </summary>
    bool firstUpdate = true;

    BackgroundWorker queueWorker;
    /// <summary>
    /// Starts signalled. Pause resets it so ExecuteCommand blocks in WaitOne before the next
    /// command, and Resume sets it again.
    /// </summary>
    ManualResetEvent pauseWorker = new ManualResetEvent(true);

    Bucket primaryOptions;
    Bucket secondaryOptions;

    SpeedCounter speedCounter;

    bool isRunning;

    public bool IsRunning
    {
        get
        {
            return isRunning;
        }
    }

    public SpeedCounter SpeedCounter
    {
        get
        {
            // A SpeedCounter must be assigned before any command runs, because ExecuteCommand and
            // command_Progress read it on every call.
            if (this.speedCounter == null)
            {
                throw new NullReferenceException(Resources.strSpecifySpeedCounter);
            }

            lock (this)
            {
                return speedCounter;
            }
        }
        set
        {
            this.speedCounter = value;
        }
    }

    public List<ICloudCommand> Jobs
    {
        get { return myCommandList; }
        set { myCommandList = value; }
    }

    public Bucket PrimaryOptions
    {
        get { return primaryOptions; }
        set { primaryOptions = value; }
    }


    public Bucket SecondaryOptions
    {
        get { return secondaryOptions; }
        set { secondaryOptions = value; }
    }


    /// <summary>
    /// DoWork sets this true once the queue is filled. Until then ThreadCount returns 0, and
    /// TryStartThread and RetrieveItem do nothing.
    /// </summary>
    bool stopped = false;

    public void Start(List<ICloudCommand> commands)
    {
        Jobs = commands;

        StartWorker();
    }

    /// <summary>
    /// starts queue worker
    /// </summary>
    public void StartWorker()
    {
        isRunning = true;

        queueWorker = new BackgroundWorker();
        queueWorker.WorkerReportsProgress = true;
        queueWorker.WorkerSupportsCancellation = true;
        queueWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(queueWorker_RunWorkerCompleted);
        queueWorker.ProgressChanged += new ProgressChangedEventHandler(queueWorker_ProgressChanged);
        queueWorker.DoWork += new DoWorkEventHandler(queueWorker_DoWork);
        queueWorker.RunWorkerAsync();
    }

    /// <summary>
    /// Runs the caller's handler with arg on a new worker that replaces queueWorker. Completion
    /// still reaches WorkCompleted, but ProgressChanged is not wired and WorkerReportsProgress
    /// stays false.
    /// </summary>
    public void RunCustom(object arg, DoWorkEventHandler e)
    {
        queueWorker = new BackgroundWorker();
        queueWorker.WorkerSupportsCancellation = true;
        queueWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(queueWorker_RunWorkerCompleted);
        queueWorker.DoWork += e;
        queueWorker.RunWorkerAsync(arg);
    }

    public int ThreadCount
    {
        get
        {
            if (!stopped)
            {
                return 0;
            }
            else
            {
                return threadList.Count;
            }
        }
    }

    public bool TryStartThread()
    {
        if (!stopped)
        {
            return false;
        }

        List<ICloudCommand> commands;

        lock (syncObject)
        {
            // threadCount is static, so the configured limit counts extra threads started by every
            // JobRunner. When the queue is empty no thread starts, but true is still returned.
            if (AppConfig.Current.CurrentOptions.AdvancedOptions.ThreadCount <= threadCount)
            {
                return false;
            }

            commands = RetrieveItem();

            if (commands != null)
            {
                lock (syncObject)
                {
                    threadCount++;

                    Thread myThread = new Thread(new ParameterizedThreadStart(Worker));
                    threadList.Add(myThread);
                    myThread.Start(commands);
                }
            }
        }

        return true;
    }

    public override string ToString()
    {
        return String.Format(StringTable.NThreads(), threadList.Count);
    }


    /// <summary>
    /// Runs one group of commands in order on an extra thread, raising Progress and Finish around
    /// each. Its finally removes the thread from threadList, lowers threadCount and raises
    /// ThreadsFinished once per thread.
    /// </summary>
    private void Worker(object arg)
    {
        List<ICloudCommand> commands = (List<ICloudCommand>)arg;

        try
        {
            foreach (ICloudCommand iCommand in commands)
            {
                var opItem = new JobProgress(iCommand, OperationType.Progress, 0);

                if (ProgressChanged != null)
                    ProgressChanged(this, new ProgressChangedEventArgs(100, opItem));

                ExecuteCommand(iCommand);

                opItem = new JobProgress(iCommand, OperationType.Finish, 100);

                if (ProgressChanged != null)
                    ProgressChanged(this, new ProgressChangedEventArgs(100, opItem));

            }

        }
        catch (Exception ex)
        {
            // A command's own errors are kept in its LastError; this catches what fails around it,
            // which would otherwise end the process on this plain thread.
            ErrorLogger.Error("Job runner thread failed", ex);
        }
        finally
        {
            lock (threadList)
            {
                threadList.Remove(Thread.CurrentThread);
            }

            lock (syncObject)
            {
                threadCount--;
            }

            if (ThreadsFinished != null)
                ThreadsFinished(this, EventArgs.Empty);
        }

    }

    public void CancelWork()
    {
        // CancelAsync only sets CancellationPending. ExecuteCommand then skips each remaining
        // command, and command_Progress cancels the running one at its next progress event.
        if ((queueWorker != null) && (queueWorker.IsBusy))
        {
            queueWorker.CancelAsync();
        }
    }

    public void Pause()
    {
        pauseWorker.Reset();
    }

    public void Resume()
    {
        pauseWorker.Set();
    }

    public bool IsWorking
    {
        get
        {
            return ((queueWorker != null) && (queueWorker.IsBusy));
        }
    }

    void queueWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        if (ProgressChanged != null)
        {
            ProgressChanged(this, e);
        }
    }

    void queueWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        if (WorkCompleted != null)
        {
            WorkCompleted(this, e);
        }
    }

    /// <summary>
    /// primary worker job
    /// </summary>
    void queueWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        if (myCommandList == null)
            return;

        queue = new Queue<List<ICloudCommand>>();

        lock (queue)
        {
            // Groups commands by key in first-seen order. A Transfer to a destination with
            // PathName /dst/ from a remote source with Path a.txt gets the key /dst/a.txt, while a
            // local source gives /dst/. Commands with equal keys share one list and so run in
            // sequence on one thread.
            Dictionary<string, List<ICloudCommand>> dictionary = new Dictionary<string, List<ICloudCommand>>();
            List<string> keys = new List<string>();

            for (int i = 0; i < myCommandList.Count; i++)
            {
                ICloudCommand command = myCommandList[i];

                string key;

                switch (command.CommandType)
                {
                    case CommandType.Transfer:
                    case CommandType.Copy:
                    case CommandType.Sync:
                        key = ((StorageItem)command.Destination).PathName + (command.Source.ItemType == ObjectType.RemoteObject ? command.Source.Path : string.Empty);
                        break;
                    // Delete and Move fall through to default: the key is the source PathName, or
                    // the command type name when there is no source.
                    case CommandType.Delete:
                    case CommandType.Move:

                    default:
                        if (command.Source != null)
                        {
                            key = command.Source.PathName;
                        }
                        else
                        {
                            key = command.CommandType.ToString();
                        }
                        break;
                }
                if (!dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, new List<ICloudCommand>());
                    keys.Add(key);
                }


                dictionary[key].Add(command);
            }

            foreach (string key in keys)
            {
                queue.Enqueue(dictionary[key]);
            }


            this.stopped = true;
        }

        // Starts one extra thread for the next group, and this worker thread then takes the
        // remaining groups itself.
        TryStartThread();

        List<ICloudCommand> list;

        while ((list = RetrieveItem()) != null)
        {
            foreach (ICloudCommand iCommand in list)
            {
                ExecuteCommand(iCommand);
            }
        }

        // Polls every 100 ms until the queue is empty, then until every extra thread has removed
        // itself from threadList, so WorkCompleted does not fire while such a thread still runs.
        int count = 0;
        do
        {
            Thread.Sleep(100);

            lock (queue)
            {
                count = queue.Count;
            }
        } while (count > 0);

        do
        {
            Thread.Sleep(100);

            lock (threadList)
            {
                count = threadList.Count;
            }
        } while (count > 0);

        // WorkCompleted is raised once, from RunWorkerCompleted, after this returns.
    }


    /// <summary>
    /// Returns the next group, or null when the queue is empty or not yet filled. Dequeue happens
    /// under the queue lock, so DoWork and the extra threads never take the same group.
    /// </summary>
    private List<ICloudCommand> RetrieveItem()
    {
        if (!stopped)
        {
            return null;
        }

        lock (queue)
        {
            if (queue.Count > 0)
            {
                return queue.Dequeue();
            }
            else
            {
                return null;
            }
        }
    }


    static int threadCount;

    /// <summary>
    /// executes particular command
    /// </summary>
    void ExecuteCommand(ICloudCommand command)
    {
        // A pending cancel skips the command entirely, and WaitOne blocks here while the runner is
        // paused.
        if (queueWorker.CancellationPending)
            return;

        pauseWorker.WaitOne();
        try
        {
            // ReportProgress throws InvalidOperationException when the worker does not report
            // progress, as with the one RunCustom builds. The empty catch keeps that from stopping
            // the command.
            queueWorker.ReportProgress(SpeedCounter.Speed, new JobProgress(command, OperationType.Start, 0));
        }
        catch (Exception)
        {
        }

        command.Progress += new EventHandler<FileProgressArgs>(command_Progress);
        firstUpdate = true;
        startTime = DateTime.Now;

        command.Run(); //Call the command's Run() method to execute the command

        command.Progress -= new EventHandler<FileProgressArgs>(command_Progress);

        JobProgress finishedOp;
        // Commands that report progress and have a FileItem2 source add its AsyncDelCount. Other
        // commands add only the elapsed seconds and report -1 bytes with a zero remaining time,
        // which RemainingText shows as empty.
        if (command.SupportInProgress == true)
        {
            if (command.Source is FileItem2)
            {
                SpeedCounter.AddProcceeded(((FileItem2)command.Source).AsyncDelCount, (DateTime.Now - startTime).TotalSeconds, firstUpdate, true);

                finishedOp = new JobProgress(command, OperationType.Finish, 100, SpeedCounter.ProcessedBytes, SpeedCounter.Time, SpeedCounter.EstimatedTime);
            }
            else
            {
                finishedOp = new JobProgress(command, OperationType.Finish, 100);
            }
        }
        else
        {
            SpeedCounter.AddProcceeded((DateTime.Now - startTime).TotalSeconds);

            finishedOp = new JobProgress(command, OperationType.Finish, 100, -1, SpeedCounter.Time, TimeSpan.Zero);
        }

        try
        {
            if (queueWorker.IsBusy)
            {
                queueWorker.ReportProgress(SpeedCounter.Speed, finishedOp);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// report progress of command execution
    /// </summary>
    void command_Progress(object sender, FileProgressArgs e)
    {
        // Cancels the sending command and returns before its bytes are counted.
        if (queueWorker.CancellationPending)
        {
            ((ICloudCommand)sender).Cancel();
            return;
        }


        ICloudCommand command = (ICloudCommand)sender;
        // e.Value is added together with the seconds since this command started.
        SpeedCounter.AddProcceeded(e.Value, (DateTime.Now - startTime).TotalSeconds, firstUpdate, false);
        firstUpdate = false;
        JobProgress opItem = new JobProgress(command, OperationType.Progress, e.Percentage, SpeedCounter.ProcessedBytes, SpeedCounter.Time, SpeedCounter.EstimatedTime);

        try
        {
            queueWorker.ReportProgress(SpeedCounter.Speed, opItem);
        }
        catch (Exception)
        {
        }

    }
}
