/*
 * Maps three radio buttons to a KeepHeadersType and back, and raises SelectionChanged whenever one
 * of them changes its checked state. Reading checks Keep, then Replace, then Merge, and gives None
 * when none is checked.
 */
using System;
using TorbeRo.Base.HttpUtil;
using TextData;

namespace TorbeRo.Explorer.Console.Controls {

    public class KeepHeadersOptions : System.Windows.Forms.UserControl {
        public event EventHandler SelectionChanged;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton rbKeep;
        private System.Windows.Forms.RadioButton rbReplace;
        private System.Windows.Forms.RadioButton rbMerge;
        private System.Windows.Forms.TableLayoutPanel tlpOptions;

        public KeepHeadersOptions() {
            InitializeComponent();
        }

        public KeepHeadersType GetKeepHeadersType() {
            if (rbKeep.Checked) {
                return KeepHeadersType.Keep;
            }
            if (rbReplace.Checked) {
                return KeepHeadersType.Replace;
            }
            if (rbMerge.Checked) {
                return KeepHeadersType.Merge;
            }
            return KeepHeadersType.None;
        }

        public void SetKeepHeadersType(KeepHeadersType value) {
            // Checking one button unchecks the others that share its container, so each case sets
            // just one.
            switch (value) {
                case KeepHeadersType.Replace:
                    rbReplace.Checked = true;
                    return;
                case KeepHeadersType.Keep:
                    rbKeep.Checked = true;
                    return;
                case KeepHeadersType.Merge:
                    rbMerge.Checked = true;
                    return;
                default:
                    // Any other value, None included, clears all three, and each button that was
                    // checked raises SelectionChanged.
                    rbReplace.Checked = false;
                    rbKeep.Checked = false;
                    rbMerge.Checked = false;
                    return;
            }
        }

        /// <summary>
        /// Runs both for the button losing its check and for the one gaining it, so switching
        /// options raises SelectionChanged twice. Programmatic changes through SetKeepHeadersType
        /// raise it too.
        /// </summary>
        private void rbOption_CheckedChanged(object sender, EventArgs e) {
            if (SelectionChanged != null) {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        #region Overrided members

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            rbKeep = new System.Windows.Forms.RadioButton();
            rbReplace = new System.Windows.Forms.RadioButton();
            rbMerge = new System.Windows.Forms.RadioButton();
            tlpOptions = new System.Windows.Forms.TableLayoutPanel();
            tlpOptions.SuspendLayout();
            SuspendLayout();
            // 
            // rbKeep
            // 
            rbKeep.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            rbKeep.Dock = System.Windows.Forms.DockStyle.Fill;
            rbKeep.Location = new System.Drawing.Point(0, 0);
            rbKeep.Margin = new System.Windows.Forms.Padding(0);
            rbKeep.Name = StringTable.KeepOptionName();
            rbKeep.Size = new System.Drawing.Size(443, 22);
            rbKeep.TabIndex = 0;
            rbKeep.TabStop = true;
            rbKeep.Text = StringTable.KeepOptionText();
            rbKeep.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            rbKeep.UseVisualStyleBackColor = true;
            rbKeep.CheckedChanged += new EventHandler(rbOption_CheckedChanged);
            // 
            // rbReplace
            // 
            rbReplace.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            rbReplace.Dock = System.Windows.Forms.DockStyle.Fill;
            rbReplace.Location = new System.Drawing.Point(0, 22);
            rbReplace.Margin = new System.Windows.Forms.Padding(0);
            rbReplace.Name = StringTable.ReplaceOptionName();
            rbReplace.Size = new System.Drawing.Size(443, 22);
            rbReplace.TabIndex = 1;
            rbReplace.TabStop = true;
            rbReplace.Text = StringTable.ReplaceOptionText();
            rbReplace.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            rbReplace.UseVisualStyleBackColor = true;
            rbReplace.CheckedChanged += new EventHandler(rbOption_CheckedChanged);
            // 
            // rbMerge
            // 
            rbMerge.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            rbMerge.Dock = System.Windows.Forms.DockStyle.Fill;
            rbMerge.Location = new System.Drawing.Point(0, 44);
            rbMerge.Margin = new System.Windows.Forms.Padding(0);
            rbMerge.Name = StringTable.MergeOptionName();
            rbMerge.Size = new System.Drawing.Size(443, 36);
            rbMerge.TabIndex = 2;
            rbMerge.TabStop = true;
            rbMerge.Text = StringTable.MergeOptionText();
            rbMerge.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            rbMerge.UseVisualStyleBackColor = true;
            rbMerge.CheckedChanged += new EventHandler(rbOption_CheckedChanged);
            // 
            // tlpOptions
            // 
            tlpOptions.ColumnCount = 1;
            tlpOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpOptions.Controls.Add(rbKeep, 0, 0);
            tlpOptions.Controls.Add(rbMerge, 0, 2);
            tlpOptions.Controls.Add(rbReplace, 0, 1);
            tlpOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpOptions.Location = new System.Drawing.Point(0, 0);
            tlpOptions.Name = StringTable.OptionsLayoutName();
            tlpOptions.RowCount = 3;
            tlpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            tlpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            tlpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpOptions.Size = new System.Drawing.Size(443, 80);
            tlpOptions.TabIndex = 3;
            // 
            // KeepHeadersOptions
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tlpOptions);
            Name = StringTable.KeepHeadersOptionsName();
            Size = new System.Drawing.Size(443, 80);
            tlpOptions.ResumeLayout(false);
            ResumeLayout(false);

        }
        #endregion
    }
}
