using System;
using TorbeRo.Client.Command;
using TorbeRo.Client.IO;

/// <summary>
/// Base of the commands: runs its work once, keeps the error that stopped it, and turns the bytes
/// the storage reports into progress events.
/// </summary>
// ReSharper disable once CheckNamespace
public abstract class ExecutableCommand : DeleteResourceOptions, ICloudCommand
{
    private readonly CommandType m_commandType;
    private readonly StorageItem m_source;
    private long m_processed;

    protected readonly IStorageFolder destination;

    protected ExecutableCommand(CommandType commandType, StorageItem source, IStorageFolder destination)
    {
        m_commandType = commandType;
        m_source = source;
        this.destination = destination;
    }

    public CommandType CommandType
    {
        get { return m_commandType; }
    }

    public StorageItem Source
    {
        get { return m_source; }
    }

    public IStorageFolder Destination
    {
        get { return destination; }
    }

    /// <summary>
    /// What the command was asked with, such as the new name of a folder or a rename.
    /// </summary>
    public object Parameters { get; set; }

    public virtual bool SupportInProgress
    {
        get { return false; }
    }

    public ApplicationException LastError { get; private set; }

    public event EventHandler<FileProgressArgs> Progress;

    public event EventHandler<OverwriteRequest> UserInputRequested;

    /// <summary>
    /// The bytes the command moves when it runs, for its percentage; 0 when unknown.
    /// </summary>
    protected long TotalBytes { get; set; }

    public void Run()
    {
        LastError = null;
        m_processed = 0;
        try
        {
            RunInternal();
        }
        catch (Exception ex)
        {
            LastError = new ApplicationException(string.Format("{0} {1} failed: {2}", CommandType, Source, ex.Message), ex);
        }
    }

    protected abstract void RunInternal();

    /// <summary>
    /// The command to run again after this one failed: the same command, unless a kind of storage
    /// prepares another.
    /// </summary>
    public virtual ExecutableCommand GetRetryFailedCommand()
    {
        return this;
    }

    public override void Processed(long bytes)
    {
        m_processed += bytes;
        int percentage = TotalBytes > 0 ? (int)Math.Min(100, m_processed * 100 / TotalBytes) : 0;
        if (Progress != null)
            Progress(this, new FileProgressArgs(bytes, percentage));
    }

    /// <summary>
    /// Asks the listener whether to overwrite; with nobody to ask the target is kept.
    /// </summary>
    protected UserResponse AskOverwrite(StorageItem target)
    {
        var request = new OverwriteRequest(target);
        request.SetResponse(UserResponse.Skip);
        if (UserInputRequested != null)
            UserInputRequested(this, request);
        return request.Response;
    }

    public override string ToString()
    {
        return CommandType + " " + Source;
    }
}
