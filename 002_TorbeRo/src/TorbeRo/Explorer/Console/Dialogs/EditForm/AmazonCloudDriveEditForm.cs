using TorbeRo.Client.Options;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// The Amazon Cloud Drive account form: a name; the account signs in when it is first opened.
    /// </summary>
    public class AmazonCloudDriveEditForm : OneDriveEditForm
    {
        public AmazonCloudDriveEditForm()
        {
            btnTest.Visible = true;
        }

        protected override Settings CreateSettings()
        {
            return new AmazonCloudDriveSettings();
        }
    }
}
