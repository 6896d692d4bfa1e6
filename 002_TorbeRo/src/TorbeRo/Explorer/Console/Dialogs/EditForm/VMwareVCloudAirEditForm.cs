using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// The vCloud Air object storage (on Google Cloud Platform) account form: the S3 form without the Amazon region.
    /// </summary>
    public class VMwareVCloudAirEditForm : S3EditForm
    {
        public VMwareVCloudAirEditForm()
        {
            regionLabel.Visible = false;
            regionComboBox.Visible = false;
        }

        protected override S3Settings CreateSettings()
        {
            return new VMwareVCloudAirGoogleSettings();
        }

        protected override string GetTitle()
        {
            return Resources.strAddNewVCloudAirGoogleStorageAccount;
        }
    }
}
