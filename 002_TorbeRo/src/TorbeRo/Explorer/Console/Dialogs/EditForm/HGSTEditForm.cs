/*
 * Adapts the shared storage-account edit form so that its service-point field holds a list of
 * controller endpoints, one per line, instead of a single address. The base constructor builds and
 * wires the shared controls first, and InitializeComponent2 then makes the service-point box
 * multi-line and moves the fields below it down. GetSettings fills an HGSTSettings from the
 * controls and turns each non-empty line into an HGSTController. SetSettings lets the base class
 * load the shared fields and then writes the controllers back one per line, so loading and saving
 * an account gives back the same list.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Client.Options.HGST;
using System.Collections.Generic;
using System.IO;
using TextData;

namespace TorbeRo.Explorer.Console.Dialogs.EditForm {
    public class HGSTEditForm : StorageAccountForm {

        private IContainer components = null;

        /// <summary>
        /// The base constructor has already created, laid out and wired the shared controls, so
        /// InitializeComponent2 only moves and resizes them.
        /// </summary>
        public HGSTEditForm() {
            InitializeComponent2();
        }

        /// <summary>
        /// Builds HGSTSettings here instead of calling the base GetSettings, so the result holds
        /// only the fields set in this method.
        /// </summary>
        public override ISettings GetSettings() {
            var settings = new HGSTSettings {
                AWSKey = AccessKeyTextBox.Text.Trim(),
                AWSSecret = SecretKeyTextBox.Text.Trim(),
                Name = NameTextBox.Text.Trim(),
                UseSSL = UseSslCheckBox.Checked
            };

            List<HGSTController> listControllers = new List<HGSTController>();

            // Each line of the trimmed text becomes one controller. Empty lines are skipped.
            // For example, "a\n\nb" yields "a" and "b". An empty box yields an empty
            // controller array.
            using(StringReader r = new StringReader(ServicePointTextBox.Text.Trim())) {
                while(true)
                {
                    string line = r.ReadLine();
                    if(line == null)
                    {
                        break;
                    }
                    if(line.Trim().Length == 0)
                    {
                        continue;
                    }

                    listControllers.Add(new HGSTController(line.Trim()));
                }

                settings.Controllers = listControllers.ToArray();
            }

            settings.IsMultipartSupported = MultipartCheckBox.Checked;

            return settings;
        }

        public override void SetSettings(ISettings settings) {
            // The base call loads the name, keys, SSL and multipart values and puts the single
            // ServicePoint into the box, and the loop below then replaces that text. For null, the
            // base clears the fields and applies the cloud type's defaults, and nothing else
            // happens here.
            base.SetSettings(settings);

            if (settings != null) {
                // Any value that is not HGSTSettings throws InvalidCastException at this cast.
                var accountSetting = (HGSTSettings)settings;

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach(HGSTController controller in accountSetting.Controllers)
                {
                    // AppendLine ends each endpoint with a line break, so endpoints "a" and "b"
                    // give "a", break, "b", break. GetSettings trims the final break and reads the
                    // same two controllers back.
                    sb.AppendLine(controller.Endpoint);
                }

                ServicePointTextBox.Text = sb.ToString();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Makes the service point a scrollable multi-line list and shifts the key, SSL and
        /// multipart fields down to make room for it.
        /// </summary>
        private void InitializeComponent2() {
            this.SuspendLayout();

            ServicePointLabel.Size = new System.Drawing.Size(78,13);
            ServicePointLabel.Text = StringTable.CachedString220();

            ServicePointTextBox.Multiline = true;
            ServicePointTextBox.ScrollBars = ScrollBars.Vertical;
            ServicePointTextBox.Size = new System.Drawing.Size(245, 51);

            AccessKeyTextBox.Location = new System.Drawing.Point(92, 141);
            AccessKeyLabel.Location = new System.Drawing.Point(12, 144);
            SecretKeyTextBox.Location = new System.Drawing.Point(92, 168);
            SecretKeyLabel.Location = new System.Drawing.Point(12, 171);
            UseSslCheckBox.Location = new System.Drawing.Point(92, 195);
            MultipartCheckBox.Location = new System.Drawing.Point(92, 218);
            pictureLogo.Location = new System.Drawing.Point(241, 253);
            pictureLogo.Visible = false;

            // With no accept button, pressing Enter in the multi-line box adds a new line instead
            // of clicking a default button.
            AcceptButton = null;

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            ClientSize = new System.Drawing.Size(349, 327);
            Name = StringTable.CachedString221();
            Text = StringTable.CachedString221();

            // Layout was suspended, so every move above is applied together in this one layout
            // pass.
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
