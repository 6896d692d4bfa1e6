using System.Collections.Generic;
using System.IO;
using TorbeRo.Client.Command;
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
        /// <summary>
        /// A queued command that cannot be paused, so it is not saved.
        /// </summary>
        private class RunningCommand : ICloudCommand
        {
        }

        [Fact]
        public void QueuesAreSavedAndLoadedBack()
        {
            SettingsTests.UseFreshSettingsFolder();
            CommandDispatcher dispatcher = CommandDispatcher.GetInstance();
            var commands = new List<ICloudCommand> { new RunningCommand(), new RunningCommand(), new RunningCommand() };
            dispatcher.AddItem(commands, 1, 2);
            int queues = dispatcher.GetCommandQueues().Count;
            Assert.Equal(2, dispatcher.GetCommandQueues()[queues - 1].GetAllCommandItems().Count);

            OptionsFactory.Factory.SaveQueue();

            Assert.True(File.Exists(OptionsFactory.PathToConfigQueue));
            QueueSerializer2 saved = QueueSerializer2.Load(OptionsFactory.PathToConfigQueue2);
            Assert.Equal(queues, saved.Queues.Count);
            Assert.Empty(saved.Queues[queues - 1].QueueItems);
            Assert.Empty(QueueSerializer.Load(OptionsFactory.PathToConfigQueue).QueueItems);

            // Queues with nothing to restore are not added again.
            OptionsFactory.Factory.LoadQueue();
            Assert.Equal(queues, dispatcher.GetCommandQueues().Count);
        }
    }
}
