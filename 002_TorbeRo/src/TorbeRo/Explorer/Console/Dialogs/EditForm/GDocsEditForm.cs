using TorbeRo.Base;
using TorbeRo.Client.Options;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// The Google Drive account form: a name; the account signs in when it is first opened.
    /// </summary>
    public class GDocsEditForm : OneDriveEditForm
    {
        protected override Settings CreateSettings()
        {
            return new GDocsSettings { CloudType = CloudType.GDocs };
        }
    }
}
