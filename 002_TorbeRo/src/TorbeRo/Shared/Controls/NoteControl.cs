/*
 * A note control with a bold caption label and a text label that begins after it; the text is
 * pushed right with leading spaces until it clears the caption's width. Setting NoteText or a
 * non-empty BoldLabelText rebuilds that padding.
 */
namespace TorbeRo.Shared.Controls
{
    using System.ComponentModel;
    using System.Reflection;
    using System.Resources;
    using System.Windows.Forms;

    [Obfuscation]
    public class NoteControl : UserControl
    {
        private IContainer components = null;
        private Label lblNoteText;
        private string m_text = string.Empty;
        private Label lblNote;

        public NoteControl()
        {
            this.InitializeComponent();
            // TabStop is off so keyboard focus passes over the note.
            base.TabStop = false;
        }

        /// <summary>
        /// Starting from four spaces, one space is added per pass until the measured width reaches
        /// the caption width, then two more are added; if the caption is zero wide the loop is
        /// skipped, leaving six spaces.
        /// </summary>
        private void AlignNoteText()
        {
            string str = "    ";
            int num = 0;
            // The dot ends the measured text, because trailing spaces are not measured on every
            // platform; without it the width never grows there and the loop does not end.
            while (num < this.lblNote.Width)
            {
                str = str + " ";
                num = TextRenderer.MeasureText(str + ".", this.lblNoteText.Font).Width;
            }
            str = str + "  ";
            this.lblNoteText.Text = str + this.m_text;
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
            ComponentResourceManager manager = new ComponentResourceManager(typeof(NoteControl));
            this.lblNoteText = new Label();
            this.lblNote = new Label();
            base.SuspendLayout();
            manager.ApplyResources(this.lblNoteText, "lblNoteText");
            this.lblNoteText.Name = "lblNoteText";
            manager.ApplyResources(this.lblNote, "lblNote");
            this.lblNote.Name = "lblNote";
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackColor = System.Drawing.Color.Transparent;
            base.Controls.Add(this.lblNote);
            base.Controls.Add(this.lblNoteText);
            this.Name = "NoteControl";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        [DefaultValue(""), Localizable(true)]
        public string NoteText
        {
            get
            {
                return this.m_text;
            }
            set
            {
                this.m_text = value;
                this.AlignNoteText();
            }
        }

        public string BoldLabelText
        {
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this.lblNote.Text = value;
                    this.AlignNoteText();
                }
            }
        }
    }
}
