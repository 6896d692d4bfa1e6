using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Controls.TabControl;
using TorbeRo.Explorer.Console.Options;
using Tests.Explorer.Options;
using Xunit;

namespace Tests.Explorer.Accounts
{
    /// <summary>
    /// The accounts as OptionsFactory lists them from the settings file, and the tabs and
    /// favourites that find them by name.
    /// </summary>
    public class AccountsTests
    {
        [Fact]
        public void AccountListStartsWithTheLocalFileSystemAndFollowsTheSettings()
        {
            SettingsTests.UseFreshSettingsFolder();
            OptionsFactory factory = OptionsFactory.Factory;
            CloudAccount local = factory.Instances[0];
            Assert.IsType<PhysicalFileProvider>(local);
            Assert.Same(PhysicalFileSettings.Default, local.GetSettings());
            // The default tab names the local file system.
            Assert.Same(local, AdvancedTabControl.FindTabEndpoint(PhysicalFileSettings.Default.Name));

            var work = new S3Settings { Name = "work-account", CloudType = CloudType.Amazon };
            factory.AddSettings(work);
            CloudAccount account = AdvancedTabControl.FindTabEndpoint("work-account");
            Assert.IsType<CloudSession>(account);
            Assert.Same(work, account.GetSettings());
            Assert.Contains(Serializer.Load(OptionsFactory.PathToConfig).SettingsCollection, s => s.Name == "work-account");

            // An unknown name falls back to the first account.
            Assert.Same(local, AdvancedTabControl.FindTabEndpoint("no-such-account"));

            factory.RemoveSettings(work);
            Assert.Same(local, AdvancedTabControl.FindTabEndpoint("work-account"));
        }

        [Fact]
        public void RebuiltListLeavesOutUnlistedCloudTypesAndFollowsIsAllowS3()
        {
            SettingsTests.UseFreshSettingsFolder();
            OptionsFactory factory = OptionsFactory.Factory;
            int before = factory.Instances.Count;
            var azure = new S3Settings { Name = "azure-account", CloudType = CloudType.Azure };
            factory.AddSettings(azure);
            Assert.Equal(before + 1, factory.Instances.Count);

            factory.IsAllowS3 = false;
            Assert.Single(factory.Instances);
            Assert.IsType<PhysicalFileProvider>(factory.Instances[0]);

            factory.IsAllowS3 = true;
            Assert.Equal(before, factory.Instances.Count);
            Assert.DoesNotContain(factory.Instances, a => a.GetSettings() == azure);

            // Accounts are added and removed while the list waits to be rebuilt.
            var work = new S3Settings { Name = "work-after-reset", CloudType = CloudType.Amazon };
            factory.IsAllowS3 = false;
            factory.AddSettings(work);
            factory.IsAllowS3 = true;
            factory.RemoveSettings(azure);
            Assert.Contains(factory.Instances, a => a.GetSettings() == work);
            factory.IsAllowS3 = false;
            factory.RemoveSettings(work);
            Assert.DoesNotContain(Serializer.Load(OptionsFactory.PathToConfig).SettingsCollection, s => s.Name == "work-after-reset" || s.Name == "azure-account");
            factory.IsAllowS3 = true;
        }

        [Fact]
        public void FavouritesMatchPathsByTheirAccountsCloudType()
        {
            SettingsTests.UseFreshSettingsFolder();
            OptionsFactory factory = OptionsFactory.Factory;
            var work = new S3Settings { Name = "amazon-favourites", CloudType = CloudType.Amazon };
            factory.AddSettings(work);
            string local = PhysicalFileSettings.Default.Name;
            FavoritesCollection favorites = factory.Favorites.FavoritesCollection;
            var photos = new Favorite { Account = "amazon-favourites", Path = "Bucket/Photos/" };
            var data = new Favorite { Account = local, Path = "C:\\Data" };
            favorites.Add(photos);
            favorites.Add(data);

            // Amazon paths ignore case; local ones do not. Trailing separators are ignored.
            Assert.Same(photos, favorites.GetFavorite("amazon-favourites", "bucket/photos"));
            Assert.Same(data, favorites.GetFavorite(local, "C:\\Data\\"));
            Assert.Null(favorites.GetFavorite(local, "c:\\data"));

            favorites.Remove(local, "C:\\Data");
            Assert.Null(favorites.GetFavorite(local, "C:\\Data"));
            favorites.Remove("amazon-favourites", "Bucket/Photos");
            factory.RemoveSettings(work);
        }
    }
}
