/*
 * Read-only dialog showing the status of one import or export job from a GetStatusResult. The
 * constructor fills a two-column DataTable with label and value rows, adds optional fields only
 * when they are non-null, converts the service's line separator to Environment.NewLine, and binds
 * the table to the grid. Toolbar buttons save the signature file or current manifest to a
 * user-chosen file in UTF-8. For import jobs, the print button parses the manifest's return
 * address, requests a shipping label and opens it, first turning a bucket URL into a one-day
 * shared link. Every handler reads the same Result, which is set only in the constructor, and
 * m_client is the session used to reach the service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.S3Client;
using TorbeRo.S3Client.ImportExport;
using TorbeRo.S3Client.ImportExport.Data;
using TorbeRo.Shared.Cloud;
using TorbeRo.Shared.Cloud.Import;
using TorbeRo.Client.IO;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
    public class JobStatusDialog : BaseDialog
    {
        public JobStatusDialog()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Chains to the default constructor so the grid exists before rows are bound. A null
        /// result leaves the grid empty and Result null, which makes every toolbar handler return
        /// at once.
        /// </summary>
        public JobStatusDialog(CloudSession client, GetStatusResult result)
            : this()
        {
            m_client = client;
            if (result != null)
            {
                Result = result;
                // Appends the job ID to the caption; for example, caption "T" with job ID "ABC"
                // becomes "T (ABC)".
                Text = Text + " (" + result.JobId + ")";

                var table = new System.Data.DataTable("StatusTable");                
                table.Columns.Add("column1", typeof(string));
                // column2 is typed as object so the creation-date row keeps its DateTime value for
                // the grid to format. Both column names match the DataPropertyName of
                // clmDescription and clmValue.
                table.Columns.Add("column2", typeof(object));
                
                // ID, type and creation date always get a row; the remaining fields are added only
                // when non-null, so the row count varies from job to job.
                table.Rows.Add(Resources.strJobID, result.JobId);
                table.Rows.Add(Resources.strJobType, result.JobType);
                table.Rows.Add(Resources.strJobCreationDate, result.CreationDate);
                if (result.TrackingNumber != null)
                {
                    table.Rows.Add(Resources.strTrackingNumber, result.TrackingNumber);
                }

                if (result.Carrier != null)
                {
                    table.Rows.Add(Resources.strCarrier, result.Carrier);
                }

                if (result.ProgressCodeString != null)
                {
                    table.Rows.Add(Resources.strStatusCode, result.ProgressCodeString);
                }

                if (result.ProgressMessage != null)
                {
                    // Free-text fields arrive with Global.StatusNewLine as separator and are
                    // converted so the wrapping value column shows real line breaks.
                    table.Rows.Add(Resources.strStatusMessage, result.ProgressMessage.Replace(Global.StatusNewLine, Environment.NewLine));
                }

                if (result.WarningMessage != null)
                {
                    table.Rows.Add(Resources.strWarningMessage, result.WarningMessage.Replace(Global.StatusNewLine, Environment.NewLine));
                }

                if (result.LocationCodeString != null)
                {
                    table.Rows.Add(Resources.strLocationCode, result.LocationCodeString);
                }

                if (result.LocationMessage != null)
                {
                    table.Rows.Add(Resources.strLocationMessage, result.LocationMessage.Replace(Global.StatusNewLine, Environment.NewLine));
                }

                if (result.Signature != null)
                {
                    table.Rows.Add(Resources.strSignature, result.Signature);
                }

                if (result.SignatureFileContents != null)
                {
                    table.Rows.Add(Resources.strSignatureFileContents, result.SignatureFileContents.Replace(Global.StatusNewLine, Environment.NewLine));
                }

                if (result.AwsShippingAddress != null)
                {
                    table.Rows.Add(Resources.strAwsShippingAdress, result.AwsShippingAddress.Replace(Global.StatusNewLine, Environment.NewLine));
                }

                if (result.CurrentManifest != null)
                {
                    table.Rows.Add(Resources.strCurrentManifest, result.CurrentManifest.Replace(Global.StatusNewLine, Environment.NewLine));
                }

                if (result.LogBucket != null)
                {
                    table.Rows.Add(Resources.strLogBucket, result.LogBucket);
                }

                if (result.LogKey != null)
                {
                    table.Rows.Add(Resources.strLogKey, result.LogKey);
                }

                m_grid.DataSource = table;
            }
        }

        /// <summary>
        /// Builds a small PackingSlip XML document holding the job creation date and ID, with the
        /// weight, external ID, suppressed reason and receipt elements written as empty CDATA. It
        /// runs the document through the XSLT held in Resources.packingslip and replaces the $LOGO$
        /// placeholder in the output with Global.LogoString. Returns an empty string when there is
        /// no result.
        /// </summary>
        private string packingSlipXml()
        {
            if (Result == null)
                return string.Empty;

            string weight = string.Empty;
           
            var sw = new System.IO.StringWriter();
            var writer = new XmlTextWriter(sw);            
            writer.WriteStartDocument();
            writer.WriteStartElement("PackingSlip");
            writer.WriteStartElement("JobCreationDate");
            // ToShortDateString uses the current culture, so the date text follows the user's
            // locale.
            string date = Result.CreationDate.ToShortDateString();
            writer.WriteCData(date);
            writer.WriteEndElement();
            writer.WriteStartElement("Weight");
            writer.WriteCData(weight);
            writer.WriteEndElement();
            writer.WriteStartElement("Jobid");
            // The date variable is reused here to hold the job ID.
            date = Result.JobId;
            writer.WriteCData(date);
            writer.WriteEndElement();
            writer.WriteStartElement("ExternalIDs");
            writer.WriteCData(weight);
            writer.WriteEndElement();
            writer.WriteStartElement("SuppressedReason");
            writer.WriteCData(weight);
            writer.WriteEndElement();
            writer.WriteStartElement("Receipt");
            writer.WriteCData(weight);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            // Closing the writer completes the document before the StringWriter's text is read.
            writer.Close();

            string xmlText = sw.ToString();

            TextReader textReader = new StringReader(xmlText);
            var textWriter = new StringWriter();

            var transform = new XslCompiledTransform();

            using (XmlReader xmlTransformationReader = XmlReader.Create(new StringReader(Resources.packingslip)))
            {
                // The stylesheet is loaded and compiled from the embedded resource on every call.
                transform.Load(xmlTransformationReader);
            }

            var xPathDoc = new XPathDocument(textReader);
            XPathNavigator originalXml = xPathDoc.CreateNavigator();


            var args = new XsltArgumentList();             
            transform.Transform(originalXml, args, textWriter);
            
            string result = textWriter.ToString();
            result = result.Replace("$LOGO$", Global.LogoString);

            return result;   
        }

        /// <summary>
        /// Scans line by line for the first line that starts with &lt;Weight&gt;, ignoring case,
        /// and returns that line minus its first nine characters, trimmed. For example,
        /// "&lt;Weight&gt; 12" yields "12". Indented lines do not match, and the result is empty
        /// when no line matches.
        /// </summary>
        private string GetWeight(string XmlPacakgeSlip)
        {
            string weight = string.Empty;
            using (var stringReader = new System.IO.StringReader(XmlPacakgeSlip))
            {
                string line;
                while ((line = stringReader.ReadLine()) != null)
                {
                    if (line.StartsWith("<Weight>", StringComparison.InvariantCultureIgnoreCase))
                    {
                        weight = line.Substring(9).Trim();
                        break;
                    }
                }
            }

            return weight;
        }

        private void SaveSignatureButton_Click(object sender, EventArgs e)
        {
            if (Result == null)
                return;

            // Starts in the user's documents folder; the signature save reuses the manifest file
            // filter.
            var fileDialog = new SaveFileDialog()
                                 {
                                     InitialDirectory =
                                         Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                     FileName = Resources.strSignatureFileName,
                                     Title = Resources.strSaveSignatureFileTitle,
                                     Filter = Resources.strManifestFileFilter
                                 };

            // Cancelling the file dialog writes nothing.
            if (fileDialog.ShowDialog(this) != DialogResult.OK)
                return;

            try
            {
                // WriteAllText overwrites an existing file; write errors are logged and shown in a
                // message box rather than rethrown.
                System.IO.File.WriteAllText(fileDialog.FileName, Result.SignatureFileContents, Encoding.UTF8);                
            }
            catch (Exception ex)
            {
                ErrorLogger.Error("Saving file: ", ex);
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SaveManifestButton_Click(object sender, EventArgs e)
        {
            if (Result == null)
                return;

            var fileDialog = new SaveFileDialog()
                                 {
                                     InitialDirectory =
                                         Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                     FileName = Resources.strManifestFileName,
                                     Title = Resources.strSaveManifestFileTitle,
                                     Filter = Resources.strManifestFileFilter
                                 };

            if (fileDialog.ShowDialog(this) != DialogResult.OK)
                return;

            try
            {
                // Same pattern as the signature save, writing the current manifest text instead.
                System.IO.File.WriteAllText(fileDialog.FileName, Result.CurrentManifest, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error("Saving file: ", ex);
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }        

        private void PrintButton_Click(object sender, EventArgs e)
        {
            // Shipping labels apply only to import jobs; with no result or an export job the
            // button does nothing.
            if (Result == null || Result.JobType != JobType.Import)
                return;

            // The finally block restores the default cursor on every path out of the try.
            Cursor = Cursors.WaitCursor;
            try
            {
                var manifest = new ManifestSettings();

                // The manifest is split on '\n' only, so any '\r' stays at the end of each line
                // passed to TryRead; if TryRead rejects the lines, nothing is shown.
                if (manifest.TryRead(new List<string>(Result.CurrentManifest.Split('\n'))))
                {
                    var request = new ImportExportClient(m_client.GetS3Model());


                    // Every address field is taken from the manifest's return address, with
                    // GetAddress called once per field.
                    var result = request.GetShippingLabel(Result.JobId, manifest.GetAddress().NotificationEmail, manifest.GetAddress().Name, manifest.GetAddress().Company, manifest.GetAddress().Street1, manifest.GetAddress().City, manifest.GetAddress().StateOrProvince, manifest.GetAddress().Country,
                        manifest.GetAddress().PostalCode, manifest.GetAddress().PhoneNumber, manifest.GetAddress().TaxId);
                    string shippingLabelURL = result.ShippingLabelURL;

                    string bucket;
                    string objectKey;
                    // When the returned label URL parses as a bucket and key, it is replaced by a
                    // shared URL valid for one day; otherwise the URL is opened as returned.
                    if (ClientFactory.TryParseUrl(shippingLabelURL, out bucket, out objectKey))
                    {
                        shippingLabelURL = ClientFactory.GenerateUrl(m_client, bucket, objectKey, string.Empty, UrlType.Shared,
                            TimeSpan.FromDays(1), null, (string)null, null, null);
                    }

                    Cursor = DefaultCursor;
                    // Process.Start on a URL hands it to the shell, which opens the default
                    // browser.
                    if (!string.IsNullOrEmpty(shippingLabelURL))
                    {
                        Process.Start(shippingLabelURL);
                    }
                }
            }
            catch (Exception ex)
            {
                Cursor = DefaultCursor;
                ErrorLogger.Error("Getting shipping label: ", ex);
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = DefaultCursor;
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(JobStatusDialog));
            var dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            var dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_grid = new System.Windows.Forms.DataGridView();
            this.clmDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.SaveSignatureButton = new System.Windows.Forms.ToolStripButton();
            this.saveManifestButton = new System.Windows.Forms.ToolStripButton();
            this.printButton = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, "bottomLine");
            // 
            // m_grid
            // 
            this.m_grid.AllowUserToAddRows = false;
            this.m_grid.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.m_grid, "m_grid");
            this.m_grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_grid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.m_grid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_grid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmDescription,
            this.clmValue});
            this.m_grid.MultiSelect = false;
            this.m_grid.Name = "m_grid";
            this.m_grid.ReadOnly = true;
            this.m_grid.RowHeadersVisible = false;
            // 
            // clmDescription
            // 
            this.clmDescription.DataPropertyName = "column1";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.clmDescription.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.clmDescription, "clmDescription");
            this.clmDescription.Name = "clmDescription";
            this.clmDescription.ReadOnly = true;
            // 
            // clmValue
            // 
            this.clmValue.DataPropertyName = "column2";
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.clmValue.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.clmValue, "clmValue");
            this.clmValue.Name = "clmValue";
            this.clmValue.ReadOnly = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveSignatureButton,
            this.saveManifestButton,
            this.printButton});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // SaveSignatureButton
            // 
            this.SaveSignatureButton.Image = global::TorbeRo.Explorer.Console.Properties.Resources.save;
            resources.ApplyResources(this.SaveSignatureButton, "SaveSignatureButton");
            this.SaveSignatureButton.Name = "SaveSignatureButton";
            this.SaveSignatureButton.Click += new System.EventHandler(this.SaveSignatureButton_Click);
            // 
            // saveManifestButton
            // 
            this.saveManifestButton.Image = global::TorbeRo.Explorer.Console.Properties.Resources.save;
            resources.ApplyResources(this.saveManifestButton, "saveManifestButton");
            this.saveManifestButton.Name = "saveManifestButton";
            this.saveManifestButton.Click += new System.EventHandler(this.SaveManifestButton_Click);
            // 
            // printButton
            // 
            this.printButton.Image = Properties.Resources.print;
            resources.ApplyResources(this.printButton, "printButton");
            this.printButton.Name = "printButton";
            this.printButton.Click += new System.EventHandler(this.PrintButton_Click);
            // 
            // JobStatusDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.m_grid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "JobStatusDialog";
            this.Controls.SetChildIndex(this.m_grid, 0);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            

        }

        #endregion

        #region Variables

        /// <summary>
        /// Session used to build the import/export client and to sign the shared label URL; it
        /// stays null when the parameterless constructor is used.
        /// </summary>
        private CloudSession m_client;
        // ReSharper disable InconsistentNaming
        private System.ComponentModel.IContainer components;
        private DataGridView m_grid;
        private DataGridViewTextBoxColumn clmDescription;
        private DataGridViewTextBoxColumn clmValue;
        // ReSharper restore InconsistentNaming
        private GetStatusResult m_result;
        private ToolStrip toolStrip1;
        private ToolStripButton printButton;
        private ToolStripButton SaveSignatureButton;
        private ToolStripButton saveManifestButton;

        /// <summary>
        /// Set only by the constructor; the toolbar handlers and packingSlipXml read it and treat
        /// null as nothing to do.
        /// </summary>
        public GetStatusResult Result
        {
            get { return m_result; }
            private set { m_result = value; }
        }

        #endregion
    }
}
