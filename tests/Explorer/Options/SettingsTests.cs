using System;
using System.IO;
using TorbeRo.Base;
using TorbeRo.Base.Options;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.S3Client.Options;
using TorbeRo.S3Client.S3;
using Xunit;
using GeneralOptions = TorbeRo.Explorer.Console.Options.GeneralOptions;
using CopyMoveOptions = TorbeRo.Explorer.Console.Options.CopyMoveOptions;

namespace Tests.Explorer.Options
{
    /// <summary>
    /// The settings file as Program.Main reads and writes it: OptionsFactory.Factory.Serializer,
    /// SaveSettings, and a new start that loads the file again.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Points the settings folder (LocalApplicationData) at a fresh folder of its own.
        /// </summary>
        internal static string UseFreshSettingsFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "torbero-settings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir);
            return dir;
        }

        /// <summary>
        /// What a new start does: the process-wide options are fresh, then the file is read.
        /// </summary>
        internal static Serializer Restart()
        {
            GeneralOptions.SetInstance(new GeneralOptions());
            CopyMoveOptions.SetInstance(new CopyMoveOptions());
            S3Options.SetInstance(new S3Options());
            GlacierOptions.SetInstance(new GlacierOptions());
            AdvancedOptions.SetInstance(new AdvancedOptions());
            TorbeRo.Client.IO.ConnectionPool.GeneralPurpose.Throttle.Enabled = false;
            TorbeRo.Client.IO.ConnectionPool.GeneralPurpose.Throttle.MaxBytesPerSecond = 0;
            return Serializer.Load(OptionsFactory.PathToConfig);
        }

        [Fact]
        public void SavedSettingsAreReadBackAtTheNextStart()
        {
            UseFreshSettingsFolder();
            Serializer settings = OptionsFactory.Factory.Serializer;
            settings.GeneralOptions.RetryAttempts = 7;
            settings.GeneralOptions.Language = "de";
            settings.CopyMoveOptions.OverwriteAction = OverwriteAction.Skip;
            settings.LoggingOptions.LoggingLevel = LoggingLevel.Debug;
            settings.AdvancedOptions.UseChunks = true;
            settings.GlacierOptions.ChunkSize = 8L * 1024 * 1024;
            settings.S3Options.SSEKeyType = ServerSideEncryption.KMSManaged;
            settings.Proxer.UseDefault = false;
            settings.Proxer.Address = "127.0.0.1";
            settings.Proxer.Port = 3128;

            OptionsFactory.Factory.SaveSettings(false);

            Assert.True(File.Exists(OptionsFactory.PathToConfig));
            Serializer loaded = Restart();
            Assert.Equal(7, loaded.GeneralOptions.RetryAttempts);
            Assert.Equal("de", loaded.GeneralOptions.Language);
            Assert.Equal(OverwriteAction.Skip, loaded.CopyMoveOptions.OverwriteAction);
            Assert.Equal(LoggingLevel.Debug, loaded.LoggingOptions.LoggingLevel);
            Assert.True(loaded.AdvancedOptions.UseChunks);
            Assert.True(AdvancedOptions.Instance.UseChunks);
            Assert.Equal(8L * 1024 * 1024, GlacierOptions.Instance.ChunkSize);
            Assert.Equal(ServerSideEncryption.KMSManaged, S3Options.Instance.SSEKeyType);
            Assert.Equal("127.0.0.1", loaded.Proxer.Address);
            Assert.Equal(3128, loaded.Proxer.Port);
            // SaveSettings applied the options to the settings the clients use.
            Assert.Equal(7, ConsoleOptionsManager.Instance.ExplorerOptions.GeneralOptions.RetryAttempts);
            Assert.Equal(OverwriteAction.Skip, ConsoleOptionsManager.Instance.ExplorerOptions.CopyMoveOptions.OverwriteAction);
            Assert.Equal("127.0.0.1", AppConfig.GetInstance().GetNetworkSettings().Proxy.GetAddress());
        }

        [Fact]
        public void FirstStartWithoutSettingsFileGivesDefaults()
        {
            UseFreshSettingsFolder();
            Serializer loaded = Restart();
            Assert.False(File.Exists(OptionsFactory.PathToConfig));
            Assert.Equal(3, loaded.GeneralOptions.RetryAttempts);
            Assert.True(loaded.Proxer.UseDefault);
            Assert.Equal(ServerSideEncryption.None, S3Options.Instance.SSEKeyType);
        }

        [Fact]
        public void LegacyServerSideEncryptionFlagSelectsS3ManagedKeys()
        {
            UseFreshSettingsFolder();
            OptionsFactory.Factory.Serializer.AdvancedOptions.UseServerSideEncryption = true;
            OptionsFactory.Factory.Serializer.S3Options.SSEKeyType = ServerSideEncryption.None;
            OptionsFactory.Factory.SaveSettings(false);

            Restart();
            Assert.Equal(ServerSideEncryption.AWSManaged, S3Options.Instance.SSEKeyType);
        }

        [Fact]
        public void ProxyPasswordIsStoredEncrypted()
        {
            UseFreshSettingsFolder();
            OptionsFactory.Factory.Serializer.Proxer.UseAuthentication = true;
            OptionsFactory.Factory.Serializer.Proxer.Password = "pr0xy-secret";
            OptionsFactory.Factory.SaveSettings(false);

            Assert.DoesNotContain("pr0xy-secret", File.ReadAllText(OptionsFactory.PathToConfig));
            Assert.Equal("pr0xy-secret", Restart().Proxer.Password);
        }
    }
}
