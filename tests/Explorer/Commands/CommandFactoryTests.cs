using TorbeRo.Base.Net;
using TorbeRo.Client.Command;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Options;
using Xunit;

namespace Tests.Explorer.Commands
{
    /// <summary>
    /// OptionsFactory.GetCommandFactory: which command factory a command gets for its items.
    /// </summary>
    public class CommandFactoryTests
    {
        private static T Item<T>(Settings storage) where T : StorageItem, new()
        {
            var item = new T();
            item.Initialize(storage);
            return item;
        }

        private static CommandHandler Factory(CommandType type, StorageItem source, StorageItem target)
        {
            return OptionsFactory.Factory.GetCommandFactory(type, source, target);
        }

        [Fact]
        public void ItemsAreCheckedInOrder()
        {
            // Storage type before the counted-item check, counted item before Glacier and endpoints.
            Assert.IsType<SftpCommandFactory>(Factory(CommandType.copy_click, Item<CountedItem>(new SFTPSettings()), null));
            Assert.IsType<LocalCommandFactory>(Factory(CommandType.copy_click, Item<CountedItem>(new GlacierSettings()), null));
            Assert.IsType<GlacierCommandFactory>(Factory(CommandType.copy_click, Item<LocalEndpoint>(new GlacierSettings()), null));
            Assert.IsType<ObjectStoreCommandFactory>(Factory(CommandType.copy_click, Item<LocalEndpoint>(new S3Settings()), null));
            Assert.IsType<FileSystemCommandFactory>(Factory(CommandType.copy_click, Item<RemoteEndpoint>(new S3Settings()), null));
            Assert.IsType<FileSystemCommandFactory>(Factory(CommandType.copy_click, Item<StorageItem>(new FtpSettings()), null));
            Assert.IsType<DefaultCommandFactory>(Factory(CommandType.copy_click, Item<StorageItem>(new S3Settings()), null));
        }

        [Fact]
        public void CommandPicksWhichItemDecides()
        {
            StorageItem plain = Item<StorageItem>(new S3Settings());
            StorageItem sftp = Item<StorageItem>(new SFTPSettings());
            StorageItem glacier = Item<StorageItem>(new GlacierSettings());

            Assert.IsType<SftpCommandFactory>(Factory(CommandType.upload_click, plain, sftp));
            Assert.IsType<GlacierCommandFactory>(Factory(CommandType.restore_click, glacier, sftp));
            Assert.IsType<LocalCommandFactory>(Factory(CommandType.compare_click, sftp, glacier));
            Assert.IsType<LocalCommandFactory>(Factory(CommandType.set_acl, sftp, glacier));
            // Drag and drop takes the target only when the source gets the default factory.
            Assert.IsType<SftpCommandFactory>(Factory(CommandType.drag_and_drop, plain, sftp));
            Assert.IsType<GlacierCommandFactory>(Factory(CommandType.drag_and_drop, glacier, sftp));
            Assert.IsType<LocalCommandFactory>(Factory(CommandType.drag_and_drop, null, sftp));
        }
    }
}
