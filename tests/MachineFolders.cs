using System;
using System.IO;
using TorbeRo.Explorer.Console.Options;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestFramework("Tests.MachineFolders", "Tests")]

namespace Tests
{
    /// <summary>
    /// The program keeps its licence file in a machine-wide folder (CommonApplicationData, under
    /// Mono /usr/share), which the tests' runs of it create. A test run leaves the machine as it
    /// found it: when the run ends, that folder goes again if it was not there before.
    /// </summary>
    public class MachineFolders : XunitTestFramework
    {
        public MachineFolders(IMessageSink messageSink)
            : base(messageSink)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), OptionsFactory.ProductNameInternal);
            if (!Directory.Exists(folder))
            {
                EventHandler remove = (sender, e) =>
                {
                    if (Directory.Exists(folder))
                        Directory.Delete(folder, true);
                };
                // The runner ends the tests' application domain, or the process where it has none.
                AppDomain.CurrentDomain.DomainUnload += remove;
                AppDomain.CurrentDomain.ProcessExit += remove;
            }
        }
    }
}
