using TorbeRo.Base;
using TorbeRo.Client;
using TorbeRo.Client.Options;
using TorbeRo.GDocsClient.IO;

namespace TorbeRo.GDocsClient.GDocs
{
    /// <summary>
    /// A Google Docs account: its root folder is the user's root collection.
    /// </summary>
    public class GDocsInstance : CloudAccount, ICloudInstance
    {
        public GDocsInstance(Settings settings)
            : base(settings)
        {
        }

        public override Bucket ConnectedBucket
        {
            get { return new GDocsFolder(GetSettings()); }
        }
    }
}
