using System;
using System.IO;
using TorbeRo.Base.Options;
using TorbeRo.Client.Command;
using TorbeRo.Client.Command.CommandQueue.SerializationItems;
using TorbeRo.Client.Command.Parameters;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using TorbeRo.Shared.ComponentObjects;

/// <summary>
/// Copies a file, or a folder with everything in it, into the destination folder, between any two
/// accounts. A target that exists is overwritten, skipped or asked about as the copy and move
/// options say.
/// </summary>
// ReSharper disable once CheckNamespace
public class CopyCommandBase : ExecutableCommand, IPausableCommand, ICommandSync
{
    private volatile bool m_inProgress;
    private UserResponse? m_answerForAll;
    private QueueSerializationItemBase m_serializationItem;

    public CopyCommandBase(StorageItem source, IStorageFolder destination, CommandParametersBase commandParameters)
        : this(CommandType.Copy, source, destination, commandParameters)
    {
    }

    protected CopyCommandBase(CommandType commandType, StorageItem source, IStorageFolder destination, CommandParametersBase commandParameters)
        : base(commandType, source, destination)
    {
        CommandParameters = commandParameters ?? new CommandParametersBase();
    }

    public CommandParametersBase CommandParameters { get; private set; }

    public override bool SupportInProgress
    {
        get { return true; }
    }

    protected override void RunInternal()
    {
        m_inProgress = true;
        m_answerForAll = null;
        try
        {
            TotalBytes = Source.ItemType == ObjectType.File ? Source.Size : 0;
            CopyItem(Source, destination);
        }
        finally
        {
            m_inProgress = false;
        }
    }

    private void CopyItem(StorageItem item, IStorageFolder target)
    {
        if (IsCancelled)
            return;

        var folder = item as Bucket;
        if (folder != null && item.ItemType != ObjectType.File)
        {
            Bucket copy = target.CreateFolder(item.Name);
            foreach (StorageItem child in folder.GetItems())
                CopyItem(child, copy);
            return;
        }

        StorageItem targetItem = target.CreateItem(item == Source && CommandParameters.TargetName != null ? CommandParameters.TargetName : item.Name);
        if (targetItem.Exists && !MayOverwrite(targetItem))
            return;

        using (Stream stream = item.GetFileStream(this))
        {
            targetItem.PutFileStream(new ProgressStream(stream, this), item.Size, item.TimeStamp, this);
        }
    }

    private bool MayOverwrite(StorageItem target)
    {
        // What the command's parameters decided comes before the option.
        if (CommandParameters.ExistingPolicy == ExistState.Overwrite || CommandParameters.ExistingPolicy == ExistState.Skip)
            return CommandParameters.ExistingPolicy == ExistState.Overwrite;
        switch (AppConfig.Current.CurrentOptions.CopyMoveOptions.OverwriteAction)
        {
            case OverwriteAction.Overwrite:
                return true;
            case OverwriteAction.Skip:
                return false;
        }

        UserResponse answer = m_answerForAll ?? AskOverwrite(target);
        if (answer == UserResponse.OverwriteAll || answer == UserResponse.SkipAll)
            m_answerForAll = answer;
        return answer == UserResponse.Overwrite || answer == UserResponse.OverwriteAll;
    }

    public bool IsInProgress()
    {
        return m_inProgress;
    }

    public QueueSerializationItemBase GetSerializationItem(TorbeRo.Base.AccountList accounts)
    {
        var target = destination as StorageItem;
        if (target == null || Source.GetStorage() == null || target.GetStorage() == null)
            return null;
        return new CommandCopyQueueSerializationItem
        {
            CommandType = CommandType,
            SourceAccount = Source.GetStorage().Name,
            SourcePath = Source.Path,
            DestinationAccount = target.GetStorage().Name,
            DestinationPath = target.Path
        };
    }

    public void AttachSerializationItem(QueueSerializationItemBase item)
    {
        m_serializationItem = item;
    }

    /// <summary>
    /// Reports what is read from the source as processed bytes of the command.
    /// </summary>
    private class ProgressStream : Stream
    {
        private readonly Stream m_inner;
        private readonly SyncContext m_sync;

        public ProgressStream(Stream inner, SyncContext sync)
        {
            m_inner = inner;
            m_sync = sync;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (m_sync.IsCancelled)
                throw new OperationCanceledException();
            int read = m_inner.Read(buffer, offset, count);
            if (read > 0)
                m_sync.Processed(read);
            return read;
        }

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return false; } }
        public override long Length { get { return m_inner.Length; } }
        public override long Position { get { return m_inner.Position; } set { throw new NotSupportedException(); } }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
        public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
    }
}
