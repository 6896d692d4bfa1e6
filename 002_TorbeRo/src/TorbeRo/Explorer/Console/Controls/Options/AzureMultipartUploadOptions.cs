/*
 * Edits the upload chunk size, in whole mebibytes, and the parallel-upload flag in
 * AzureOptions.Instance. PreInit copies the stored values into the controls, and Apply writes them
 * back with the size in bytes. Chunk-size input is filtered three times: KeyDown checks clipboard
 * text before a paste, KeyPress drops single keys, and TextChanged reverts any text that is not a
 * positive integer.
 */
#region Using directives

using System;
using System.Collections.Generic;
using TorbeRo.AzureClient.Options;
using Microsoft.Win32;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Shared.Controls;
using System.Reflection;
using TorbeRo.Explorer.Console.Properties;

#endregion

namespace TorbeRo.Explorer.Console.Controls.Options
{
    [Obfuscation(Exclude = true, Feature = "rename")]
    public class AzureMultipartUploadOptions : BaseOptions
    {
        public override bool IsInit
        {
            get
            {
                return true;
            }
        }

        public override bool IsChanged
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Digits only, and shared by all three filters, so signs, separators and spaces are never
        /// kept.
        /// </summary>
        readonly List<char> m_allowedCharacters = new List<char>() { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};

        /// <summary>
        /// Set by KeyDown when the text about to be pasted holds a non-digit, so that the KeyPress
        /// for the same keystroke is swallowed.
        /// </summary>
        private bool m_invalidSymbol;
        /// <summary>
        /// The last text that numChunkSize_TextChanged accepted, restored whenever an edit is
        /// rejected; it starts empty.
        /// </summary>
        private string m_prevPeakText = String.Empty;

        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel;
        private NoteControl noteControl;
        private Label lblChunkSize;
        private NumericUpDown numChunkSize;
        private Label lblMb;
        private Label lblChunkSizeDescription;
        private CheckBox cbxParallelUpload;

        public AzureMultipartUploadOptions()
        {
            InitializeComponent();
            numChunkSize.TextChanged += numChunkSize_TextChanged;
        }

        public override void PreInit()
        {
            // Integer division turns bytes into whole mebibytes and drops any remainder. The clamp
            // keeps the value inside the control's 1–4 range, because NumericUpDown throws when
            // Value is set outside Minimum..Maximum. Example: 10485760 → 10 → 4, and 524288 → 0 →
            // 1.
            long chunkSize = AzureOptions.Instance.ChunkSize/1024/1024;
            chunkSize = Math.Max((long) numChunkSize.Minimum, chunkSize);
            chunkSize = Math.Min((long) numChunkSize.Maximum, chunkSize);
            numChunkSize.Value = chunkSize;

            cbxParallelUpload.Checked = AzureOptions.Instance.UseParallelUpload;
        }

        public override bool Apply()
        {
            // Example: 3 in the box becomes 3 * 1024 * 1024 = 3145728 bytes.
            long chunkSize = (long)numChunkSize.Value * 1024 * 1024;
            AzureOptions.Instance.ChunkSize = chunkSize;

            // A disabled checkbox turns parallel upload off even if it stays checked.
            AzureOptions.Instance.UseParallelUpload = cbxParallelUpload.Enabled && cbxParallelUpload.Checked;
            return true;
        }

        private void numChunkSize_TextChanged(object sender, EventArgs e)
        {
            // Any non-digit restores the previous text, including a '.' that KeyPress let through.
            foreach (char symbol in numChunkSize.Text.ToCharArray())
            {
                if (!m_allowedCharacters.Contains(symbol))
                {
                    numChunkSize.Text = m_prevPeakText;
                    return;
                }
            }

            int value;
            // Fails on empty text or on digits beyond int range, so clearing the box or typing an
            // over-long number puts the previous text back.
            if (!int.TryParse(numChunkSize.Text, out value))
            {
                numChunkSize.Text = m_prevPeakText;
                return;
            }

            // Catches digit-only text such as "0" or "000".
            if(value <= 0)
            {
                numChunkSize.Text = m_prevPeakText;
                return;
            }

            if(value == 1)
            {
                m_prevPeakText = numChunkSize.Text;
                return;
            }

            m_prevPeakText = numChunkSize.Text;
        }

        private void numChunkSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (m_invalidSymbol)
            {
                e.Handled = true;
                return;
            }

            // Backspace
            if (e.KeyChar == (char) 8)
            {
                return;
            }

            if(e.KeyChar == '.')
            {
                return;
            }

            // Ctrl + C
            if(e.KeyChar == (char) 3)
            {
                return;
            }

            // Ctrl + V
            if(e.KeyChar == (char) 22)
            {
                return;
            }

            // Ctrl + X
            if(e.KeyChar == (char) 24)
            {
                return;
            }

            foreach (char allowedCharacter in m_allowedCharacters)
            {
                if(e.KeyChar == allowedCharacter)
                {
                    return;
                }
            }

            e.Handled = true;
        }

        private void numChunkSize_KeyDown(object sender, KeyEventArgs e)
        {
            // Cleared on every key down, so a rejected paste blocks only its own keystroke.
            m_invalidSymbol = false;

            // Ctrl + V  or Shift + Insert
            if ((e.KeyCode == Keys.V && e.Control)
                || (e.KeyCode == Keys.Insert && e.Shift))
            {
                string text = System.Windows.Forms.Clipboard.GetText();
                char[] chars = text.ToCharArray();
                foreach (char symbol in chars)
                {
                    if(!m_allowedCharacters.Contains(symbol))
                    {
                        m_invalidSymbol = true;
                        e.Handled = true;
                        break;
                    }                    
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the chunk-size range to 1–4 with a default of 4. The controls are stacked in a flow
        /// panel with breaks after the note, the unit label, the description and the checkbox.
        /// Because each SetChildIndex(…, 0) puts its control in front, titleLabel ends up on top.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AzureMultipartUploadOptions));
            this.flowLayoutPanel = new FlowLayoutPanel();
            this.noteControl = new NoteControl();
            this.lblChunkSize = new Label();
            this.numChunkSize = new NumericUpDown();
            this.lblMb = new Label();
            this.lblChunkSizeDescription = new Label();
            this.cbxParallelUpload = new CheckBox();
            ((ISupportInitialize)(this.optionIcon)).BeginInit();
            this.flowLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this.numChunkSize)).BeginInit();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "lblDescription");
            // 
            // flowLayoutPanel
            // 
            resources.ApplyResources(this.flowLayoutPanel, "flowLayoutPanel");
            this.flowLayoutPanel.Controls.Add(this.noteControl);
            this.flowLayoutPanel.Controls.Add(this.lblChunkSize);
            this.flowLayoutPanel.Controls.Add(this.numChunkSize);
            this.flowLayoutPanel.Controls.Add(this.lblMb);
            this.flowLayoutPanel.Controls.Add(this.lblChunkSizeDescription);
            this.flowLayoutPanel.Controls.Add(this.cbxParallelUpload);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            // 
            // noteControl
            // 
            resources.ApplyResources(this.noteControl, "noteControl");
            this.noteControl.BackColor = Color.Transparent;
            this.noteControl.BoldLabelText = "Note:";
            this.flowLayoutPanel.SetFlowBreak(this.noteControl, true);
            this.noteControl.Name = "noteControl";
            this.noteControl.TabStop = false;
            // 
            // lblChunkSize
            // 
            resources.ApplyResources(this.lblChunkSize, "lblChunkSize");
            this.lblChunkSize.Name = "lblChunkSize";
            // 
            // numChunkSize
            // 
            resources.ApplyResources(this.numChunkSize, "numChunkSize");
            this.numChunkSize.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
            this.numChunkSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numChunkSize.Name = "numChunkSize";
            this.numChunkSize.Value = new decimal(new int[] { 4, 0, 0, 0 });
            this.numChunkSize.KeyDown += new KeyEventHandler(this.numChunkSize_KeyDown);
            this.numChunkSize.KeyPress += new KeyPressEventHandler(this.numChunkSize_KeyPress);
            // 
            // lblMb
            // 
            resources.ApplyResources(this.lblMb, "lblMb");
            this.flowLayoutPanel.SetFlowBreak(this.lblMb, true);
            this.lblMb.Name = "lblMb";
            // 
            // lblChunkSizeDescription
            // 
            resources.ApplyResources(this.lblChunkSizeDescription, "lblChunkSizeDescription");
            this.flowLayoutPanel.SetFlowBreak(this.lblChunkSizeDescription, true);
            this.lblChunkSizeDescription.Name = "lblChunkSizeDescription";
            // 
            // cbxParallelUpload
            // 
            resources.ApplyResources(this.cbxParallelUpload, "cbxParallelUpload");
            this.flowLayoutPanel.SetFlowBreak(this.cbxParallelUpload, true);
            this.cbxParallelUpload.Name = "cbxParallelUpload";
            this.cbxParallelUpload.UseVisualStyleBackColor = true;
            // 
            // AzureMultipartUploadOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "AzureMultipartUploadOptions";
            this.Controls.SetChildIndex(this.flowLayoutPanel, 0);
            this.Controls.SetChildIndex(this.optionIcon, 0);
            this.Controls.SetChildIndex(this.headerLabel, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            ((ISupportInitialize)(this.optionIcon)).EndInit();
            this.flowLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel.PerformLayout();
            ((ISupportInitialize)(this.numChunkSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
