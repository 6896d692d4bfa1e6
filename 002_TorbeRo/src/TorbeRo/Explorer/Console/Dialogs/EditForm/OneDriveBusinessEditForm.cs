using TorbeRo.Client.Options;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// The OneDrive for Business account form.
    /// </summary>
    public class OneDriveBusinessEditForm : OneDriveEditForm
    {
        protected override Settings CreateSettings()
        {
            return new OneDriveBusinessSettings();
        }
    }
}
