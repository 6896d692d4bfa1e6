/*
 * Describes a dialog whose ShowDialog takes a Windows Forms owner and returns a DialogResult.
 */
using System.Windows.Forms;
using TorbeRo.Base;

internal interface IDialogHost
{
    string Caption { get; set; }
    bool IsVisible { get; }
    BucketItem2 Defaults { set; }
    CloudAccount Owner { get; set; }
    DialogResult ShowDialog(IWin32Window owner);
}
