/*
 * Edits the chunk size and the parallel-upload flag in GlacierOptions.Instance. PreInit loads them
 * into the controls, and Apply stores the size back in bytes. The chunk-size text is kept to a
 * whole mebibyte count that is a power of two. KeyDown screens the clipboard before a paste and
 * sets m_invalidSymbol, which the following KeyPress uses to drop the paste. KeyPress also drops
 * keys other than digits and a few control characters. TextChanged restores m_prevPeakText
 * whenever the new text fails a check.
 */
#region Using directives

using System;
using System.Collections.Generic;
using TorbeRo.S3Client.Options;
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
    public class GlacierMultipartUploadOptions : BaseOptions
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
        /// Only characters in this list can remain in the chunk-size text or be pasted into it.
        /// </summary>
        readonly List<char> m_allowedCharacters = new List<char>() { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};

        private bool m_invalidSymbol;
        /// <summary>
        /// The last accepted chunk-size text. It begins empty, and every rejected edit falls back
        /// to it.
        /// </summary>
        private string m_prevPeakText = String.Empty;

        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel;
        private NoteControl noteControl;
        private Label lblChunkSize;
        private AdaptiveNumericUpDown numChunkSize;
        private Label lblMb;
        private Label lblChunkSizeDescription;
        private CheckBox cbxParallelUpload;

        public GlacierMultipartUploadOptions()
        {
            InitializeComponent();
            numChunkSize.TextChanged += numChunkSize_TextChanged;
        }

        public override void PreInit()
        {
            // Bytes become whole mebibytes by integer division. The result is then forced into the
            // control's 1–4096 range, since setting Value outside Minimum..Maximum throws.
            // Example: 8589934592 bytes → 8192 → 4096.
            long chunkSize = GlacierOptions.Instance.ChunkSize/1024/1024;
            chunkSize = Math.Max((long) numChunkSize.Minimum, chunkSize);
            chunkSize = Math.Min((long) numChunkSize.Maximum, chunkSize);
            numChunkSize.Value = chunkSize;

            cbxParallelUpload.Checked = GlacierOptions.Instance.UseParallelUpload;
        }

        public override bool Apply()
        {
            // Example: 16 in the box gives 16 * 1024 * 1024 = 16777216 bytes.
            long chunkSize = (long)numChunkSize.Value * 1024 * 1024;
            GlacierOptions.Instance.ChunkSize = chunkSize;

            // Parallel upload is stored as on only while the checkbox is both enabled and checked.
            GlacierOptions.Instance.UseParallelUpload= cbxParallelUpload.Enabled && cbxParallelUpload.Checked;
            return true;
        }

        private void numChunkSize_TextChanged(object sender, EventArgs e)
        {
            foreach (char symbol in numChunkSize.Text.ToCharArray())
            {
                if (!m_allowedCharacters.Contains(symbol))
                {
                    numChunkSize.Text = m_prevPeakText;
                    return;
                }
            }

            int value;
            // Empty text and numbers too large for int both fail here and are reverted.
            if (!int.TryParse(numChunkSize.Text, out value))
            {
                numChunkSize.Text = m_prevPeakText;
                return;
            }

            if(value <= 0)
            {
                numChunkSize.Text = m_prevPeakText;
                return;
            }

            // 1 is accepted before the logarithm test.
            if(value == 1)
            {
                m_prevPeakText = numChunkSize.Text;
                return;
            }

            // Keeps only values whose base-2 logarithm is a whole number. Example: 6 gives about
            // 2.585, so the box reverts to the previous text.
            double log = Math.Log(value, 2);
            if(Math.Truncate(log) != log)
            {
                numChunkSize.Text = m_prevPeakText;
                return;
            }

            m_prevPeakText = numChunkSize.Text;
        }

        private void numChunkSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            // True only when the KeyDown for this keystroke found a non-digit in the clipboard.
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

            // Digits are let through. Any key not matched so far is marked handled and never
            // reaches the text.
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
            m_invalidSymbol = false;

            // Ctrl + V  or Shift + Insert
            if ((e.KeyCode == Keys.V && e.Control)
                || (e.KeyCode == Keys.Insert && e.Shift))
            {
                // Reads the clipboard before the paste happens. A single non-digit is enough to
                // reject the whole paste, so it stops scanning there.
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
        /// Limits the chunk size to 1–4096 with a default of 4. Each control is placed in a flow
        /// panel that breaks its line after the note, the unit label, the description and the
        /// checkbox.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GlacierMultipartUploadOptions));
            this.flowLayoutPanel = new FlowLayoutPanel();
            this.noteControl = new NoteControl();
            this.lblChunkSize = new Label();
            this.numChunkSize = new AdaptiveNumericUpDown();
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
            this.numChunkSize.Maximum = new decimal(new int[] { 4096, 0, 0, 0 });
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
            // GlacierMultipartUploadOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "GlacierMultipartUploadOptions";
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
