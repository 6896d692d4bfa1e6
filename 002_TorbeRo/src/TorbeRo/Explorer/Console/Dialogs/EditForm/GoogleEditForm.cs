using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// The Google Cloud Storage account form (its S3-compatible interface): the S3 form without the Amazon region.
    /// </summary>
    public class GoogleEditForm : S3EditForm
    {
        public GoogleEditForm()
        {
            regionLabel.Visible = false;
            regionComboBox.Visible = false;
        }

        protected override S3Settings CreateSettings()
        {
            return new GoogleSettings();
        }

        protected override string GetTitle()
        {
            return Resources.strAddNewGoogleStorageAccount;
        }
    }
}
