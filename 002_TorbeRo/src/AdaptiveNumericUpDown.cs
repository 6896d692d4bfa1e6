/*
 * Makes a spin box step geometrically: the increment is reset before each base step, so up doubles
 * a positive value and down halves a value of at least 2.
 */
using System.ComponentModel;
using System.Windows.Forms;

public class AdaptiveNumericUpDown : NumericUpDown
{
    private IContainer components;

    public AdaptiveNumericUpDown()
    {
        this.InitializeComponent();
    }

    public override void UpButton()
    {
        if (base.Value > decimal.Zero)
        {
            base.Increment = base.Value;
        }
        base.UpButton();
    }

    public override void DownButton()
    {
        // Example: at 10 the step becomes 5, so down gives 5; below 2 the previous step is kept.
        if (base.Value >= new decimal(2))
        {
            base.Increment = base.Value / new decimal(2);
        }
        base.DownButton();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new Container();
    }
}
