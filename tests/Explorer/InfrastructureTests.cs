using System;
using System.IO;
using TorbeRo.Base;
using Xunit;

namespace Tests.Explorer
{
    public class InfrastructureTests
    {
        [Fact]
        public void ErrorLoggerWritesToTheLogFileAtTheSetLevel()
        {
            // The program passes Windows-style paths; MONO_IOMAP maps them on this host.
            string dir = Path.GetTempPath() + "torbero-log-" + Guid.NewGuid().ToString("N");
            string file = dir + @"\Logs\tordafen.log";
            try
            {
                AppInfo.SetFileName(file);
                AppInfo.SetLevel(LoggingLevel.Normal);
                ErrorLogger.Info("Close application {0}", "X1");
                ErrorLogger.Trace("debug line not written");
                ErrorLogger.WriteError("Failed to save Favorites", new IOException("disk full"));
                AppInfo.SetLevel(LoggingLevel.Debug);
                ErrorLogger.Trace("debug line written");

                string text;
                using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(stream))
                {
                    text = reader.ReadToEnd();
                }
                Assert.Contains("INFO", text);
                Assert.Contains("Close application X1", text);
                Assert.Contains("ERROR", text);
                Assert.Contains("System.IO.IOException: disk full", text);
                Assert.DoesNotContain("debug line not written", text);
                Assert.Contains("debug line written", text);
            }
            finally
            {
                AppInfo.SetFileName(Path.Combine(Path.GetTempPath(), "torbero-tests.log"));
                Directory.Delete(dir, true);
            }
        }
    }
}
