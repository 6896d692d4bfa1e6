namespace TorbeRo.Explorer.Console.Dialogs.EditForm
{
    /// <summary>
    /// The SoftLayer object storage account form: the OpenStack form, whose settings follow the
    /// SoftLayer cloud type.
    /// </summary>
    public class SoftLayerEditForm : OpenStackEditForm
    {
    }
}
