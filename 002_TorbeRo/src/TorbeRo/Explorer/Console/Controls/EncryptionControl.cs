/*
 * Lets the user pick an encryption algorithm and key size from a combo box and type a passphrase
 * twice. PopulateOptions has to run first: the Algorithm and KeySize getters cast the current
 * selection, and the setters can only select an entry that is already in the list. Each setter
 * stores its value, and once the algorithm is not None and the key size is positive, InitAlgo
 * selects the matching option.
 */
using System;
using TorbeRo.Base.Encryption;
using TextData;

namespace TorbeRo.Explorer.Console.Controls {

    public class EncryptionControl : System.Windows.Forms.UserControl {
        /// <summary>
        /// Values given through the setters. InitAlgo needs both, so the selection does not change
        /// until the second one arrives.
        /// </summary>
        private EncryptionAlgorithm mEncryptionAlgorithm;
        private int mKeySize;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lbEncryptionAlgorith;
        private System.Windows.Forms.ComboBox cbAlgo;
        private System.Windows.Forms.Label lbPassphrase;
        private System.Windows.Forms.TextBox tbPassphrase;
        private System.Windows.Forms.TextBox tbPassphrase2;
        private System.Windows.Forms.Label lbPassphrase2;

        [System.ComponentModel.Localizable(false), System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string KeyValue {
            get { return tbPassphrase.Text; }
            set { tbPassphrase.Text = value; }
        }

        [System.ComponentModel.Localizable(false), System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string KeyConfirmation {
            get { return tbPassphrase2.Text; }
            set { tbPassphrase2.Text = value; }
        }

        [System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Localizable(false)]
        public EncryptionAlgorithm Algorithm {
            // Reads the combo selection rather than mEncryptionAlgorithm, so it reports what is
            // shown. With nothing selected the cast yields null and the call throws.
            get {
                var item = (EncryptionKeyOption)cbAlgo.SelectedItem;
                return item.GetAlgorithm();
            }
            set {
                mEncryptionAlgorithm = value;
                // Example: setting Algorithm to Aes while mKeySize is still 0 only stores Aes; a
                // later KeySize = 256 then selects the Aes 256 entry.
                if (mEncryptionAlgorithm != EncryptionAlgorithm.None && mKeySize > 0) {
                    InitAlgo();
                }
            }
        }

        [System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Localizable(false)]
        public int KeySize {
            get {
                var item = (EncryptionKeyOption)cbAlgo.SelectedItem;
                return item.GetKeySize();
            }
            set {
                mKeySize = value;
                if (mEncryptionAlgorithm != EncryptionAlgorithm.None && mKeySize > 0) {
                    InitAlgo();
                }
            }
        }

        public EncryptionControl() {
            InitializeComponent();
        }

        /// <summary>
        /// Fill algorithm combobox with values
        /// </summary>
        public void PopulateOptions() {
            cbAlgo.Items.Add(new EncryptionKeyOption(EncryptionAlgorithm.Aes, 128));
            cbAlgo.Items.Add(new EncryptionKeyOption(EncryptionAlgorithm.Aes, 192));
            cbAlgo.Items.Add(new EncryptionKeyOption(EncryptionAlgorithm.Aes, 256));

            cbAlgo.Items.Add(new EncryptionKeyOption(EncryptionAlgorithm.Des, 64));

            // Adds Arc4 from 40 to 128 bits in steps of 8, which is twelve entries and brings the
            // list to eighteen.
            for (var i = 40; i <= 128; i+=8) {
                cbAlgo.Items.Add(new EncryptionKeyOption(EncryptionAlgorithm.Arc4, i));
            }

            // TripleDes is stored as 128 and 192 but displayed as 112 and 168 by GetDisplayName.
            cbAlgo.Items.Add(new EncryptionKeyOption(EncryptionAlgorithm.TripleDes, 128));
            cbAlgo.Items.Add(new EncryptionKeyOption(EncryptionAlgorithm.TripleDes, 192));

            // Selects Aes 128 so the getters have an item to cast right after filling.
            cbAlgo.SelectedIndex = 0;
        }

        /// <summary>
        /// To show values of encryption algorithm and key size
        /// </summary>
        private void InitAlgo() {
            // The ComboBox finds this new instance among its items through
            // EncryptionKeyOption.Equals, which compares algorithm and key size, so it selects the
            // entry already listed.
            cbAlgo.SelectedItem = new EncryptionKeyOption(mEncryptionAlgorithm, mKeySize);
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(EncryptionControl));
            lbEncryptionAlgorith = new System.Windows.Forms.Label();
            cbAlgo = new System.Windows.Forms.ComboBox();
            lbPassphrase = new System.Windows.Forms.Label();
            tbPassphrase = new System.Windows.Forms.TextBox();
            tbPassphrase2 = new System.Windows.Forms.TextBox();
            lbPassphrase2 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // lbEncryptionAlgorith
            // 
            resources.ApplyResources(lbEncryptionAlgorith, StringTable.AlgorithmLabelName());
            lbEncryptionAlgorith.Name = StringTable.AlgorithmLabelName();
            // 
            // cbAlgo
            // 
            resources.ApplyResources(cbAlgo, StringTable.AlgorithmComboName());
            cbAlgo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbAlgo.FormattingEnabled = true;
            cbAlgo.Name = StringTable.AlgorithmComboName();
            // 
            // lbPassphrase
            // 
            resources.ApplyResources(lbPassphrase, StringTable.CachedString297());
            lbPassphrase.Name = StringTable.CachedString297();
            // 
            // tbPassphrase
            // 
            resources.ApplyResources(tbPassphrase, StringTable.CachedString298());
            tbPassphrase.Name = StringTable.CachedString298();
            // 
            // tbPassphrase2
            // 
            resources.ApplyResources(tbPassphrase2, StringTable.CachedString296());
            tbPassphrase2.Name = StringTable.CachedString296();
            // 
            // lbPassphrase2
            // 
            resources.ApplyResources(lbPassphrase2, StringTable.CachedString299());
            lbPassphrase2.Name = StringTable.CachedString299();
            // 
            // EncryptionControl
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            Controls.Add(lbEncryptionAlgorith);
            Controls.Add(cbAlgo);
            Controls.Add(lbPassphrase);
            Controls.Add(tbPassphrase);
            Controls.Add(tbPassphrase2);
            Controls.Add(lbPassphrase2);
            Name = StringTable.EncryptionControlName();
            resources.ApplyResources(this, StringTable.CachedString34());
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
