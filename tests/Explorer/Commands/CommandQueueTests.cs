using System.Collections.Generic;
using System.IO;
using TorbeRo.Base;
using TorbeRo.Client.Command;
using TorbeRo.Client.Command.CommandQueue.SerializationItems;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Options.Command;
using TorbeRo.Explorer.Console.Options.Command.QueueSerialization2;
using Tests.Explorer.Options;
using Xunit;

namespace Tests.Explorer.Commands
{
    /// <summary>
    /// The command queue as OptionsFactory saves it beside the settings file and reads it back.
    /// </summary>
    public class CommandQueueTests
    {
        [Fact]
        public void QueuedCopiesAreSavedAndRestored()
        {
            string dir = SettingsTests.UseFreshSettingsFolder();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            Directory.CreateDirectory(Path.Combine(dir, "to"));
            CloudAccount local = OptionsFactory.Factory.Instances[0];
            StorageItem file = local.FindItem(Path.Combine(dir, "a.txt"));
            var target = (Bucket)local.FindItem(Path.Combine(dir, "to"));
            CommandDispatcher dispatcher = CommandDispatcher.GetInstance();
            // A delete is not kept with the queue; the copy is.
            var commands = new List<ICloudCommand> { new DeleteCommand(file), new CopyCommandBase(file, target, null) };
            dispatcher.AddItem(commands, 0, 2);
            int queues = dispatcher.GetCommandQueues().Count;

            OptionsFactory.Factory.SaveQueue();

            Assert.True(File.Exists(OptionsFactory.PathToConfigQueue));
            QueueSerializer2 saved = QueueSerializer2.Load(OptionsFactory.PathToConfigQueue2);
            Assert.Equal(queues, saved.Queues.Count);
            var item = (CommandCopyQueueSerializationItem)Assert.Single(saved.Queues[queues - 1].QueueItems);
            Assert.Equal(Path.Combine(dir, "to"), item.DestinationPath);
            Assert.Empty(QueueSerializer.Load(OptionsFactory.PathToConfigQueue).QueueItems);

            dispatcher.Remove(dispatcher.GetCommandQueues()[queues - 1]);
            OptionsFactory.Factory.LoadQueue();
            ICloudCommand restored = Assert.Single(dispatcher.GetCommandQueues()[queues - 1].GetCommands());
            restored.Run();
            Assert.Equal("a", File.ReadAllText(Path.Combine(dir, "to", "a.txt")));
        }
    }
}
