using TorbeRo.Base;
using TorbeRo.Client.Options;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// The Oracle Storage Cloud account form: the OpenStack form, kept as Oracle settings.
    /// </summary>
    public class OracleCloudEditForm : OpenStackEditForm
    {
        public override ISettings GetSettings()
        {
            var settings = new OracleCloudSettings();
            settings.PopulateFrom(base.GetSettings());
            settings.CloudType = CloudType.OracleCloud;
            return settings;
        }
    }
}
