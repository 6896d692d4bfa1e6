using System.Windows.Forms;
using System.ComponentModel;

/// <summary>
/// Combo box that owns a component container so designer-added components are disposed with the
/// control.
/// </summary>
public class ContainerComboBox : ComboBox
{
    private System.ComponentModel.IContainer components;

    public ContainerComboBox()
    {
        // This call is required by the Windows.Forms Designer.
        InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        // Only dispose owned components on explicit disposal; during finalization they may already
        // be collected.
        if( disposing )
        {
            if (components != null) 
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
    }
    #endregion
}
