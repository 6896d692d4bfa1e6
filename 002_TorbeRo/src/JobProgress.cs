/*
 * Carries one progress report for a cloud command: the command, the kind of step, a percent, a
 * byte count, the elapsed time and the estimated remaining time. Each longer constructor chains to
 * the next shorter one and then sets one more field, so any value a caller leaves out stays at 0
 * or TimeSpan.Zero. Every value can be changed later through its setter, and RemainingText turns
 * the estimate into display text.
 */
using System;
using TorbeRo.Client.Command;
using TorbeRo.Client.IO;
using TorbeRo.Explorer.Console.Utils;

public class JobProgress
{
    #region Private Variables
    private ICloudCommand command;
    private int progressValue;
    private OperationType operationType;
    private long bytes;
    private TimeSpan time;
    private TimeSpan estimatedTime;
    #endregion



    #region Constructors

    public JobProgress(ICloudCommand command, OperationType operationType, int progressValue)
    {
        this.command = command;
        this.operationType = operationType;
        this.progressValue = progressValue;
    }

    /// <summary>
    /// Chains to the three-argument constructor first, so the command, the operation and the
    /// percent are set before bytes.
    /// </summary>
    public JobProgress(ICloudCommand command, OperationType operationType, int progressValue, long bytes) 
        : this(command, operationType, progressValue)
    {
        this.bytes = bytes;
    }

    public JobProgress(ICloudCommand command, OperationType operationType, int progressValue, long bytes, TimeSpan time): 
        this(command, operationType, progressValue, bytes)
    {
        this.time = time;
    }

    public JobProgress(ICloudCommand command, OperationType operationType, int progressValue, long bytes, TimeSpan time, TimeSpan estimatedTime)
        : this(command, operationType, progressValue, bytes, time)
    {
        this.estimatedTime = estimatedTime;
    }

    #endregion

    #region Public Properties

    public ICloudCommand Target
    {
        get { return command; }
        set { command = value; }
    }
	

    public OperationType Operation
    {
        get { return operationType; }
        set { operationType = value; }
    }


    public int Percent
    {
        get { return progressValue; }
        set { progressValue = value; }
    }

    public long Bytes
    {
        get
        {
            return bytes;
        }
        set
        {
            bytes = value;
        }
    }



    public TimeSpan Elapsed
    {
        get { return time; }
        set { time = value; }
    }

    public TimeSpan Remaining
    {
        get { return estimatedTime; }
        set { estimatedTime = value; }
    }


    public string RemainingText
    {
        get
        {
            string estimatedTimeText = estimatedTime.ToString();
            // Compares the string forms, so a zero estimate shows as empty text rather than
            // 00:00:00. This includes an estimate that was never set because a shorter constructor
            // was used.
            if (estimatedTimeText.Equals(TimeSpan.Zero.ToString()))
            {
                return string.Empty;
            }
            return estimatedTimeText;
        }
    }
    #endregion
}
