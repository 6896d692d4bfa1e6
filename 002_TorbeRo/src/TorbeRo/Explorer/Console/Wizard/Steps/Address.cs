/*
 * Collects address fields and a two-item letter-type choice in a wizard step, copies them to and
 * from the address held by a ManifestSettings object, and turns those settings into manifest text
 * that the user can preview and edit. Every field change goes through Field_Changed, which
 * recomputes IsValid, enables Next and the preview link, and marks the cached manifest for
 * rebuilding. GetManifest regenerates the text from settings through UpdateManifest, and once an
 * edit has been accepted in the preview, MergeManifestWithUnkonwList folds those edited lines into
 * each fresh text. SetSettings must be called before loading, saving, previewing or opening the
 * customs dialog, because each of these dereferences GetSettings().
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Wizard.Base;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Dialogs;
using TextData;

namespace TorbeRo.Explorer.Console.Wizard.Steps
{
    public class Address : WizardStep
    {
        #region private props
        /// <summary>
        /// Passed to the customs dialog as its read-only flag. When false, the merge trims edited
        /// lines that contain StringTable.aDr().
        /// </summary>
        private bool _readonly = false;

        /// <summary>
        /// True only from accepting an edit in the preview until the next field change. While it is
        /// true, GetManifest returns _CurrentManifest as it is instead of rebuilding it.
        /// </summary>
        private bool ManifestChanged = false;

        private System.ComponentModel.IContainer components;

        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private TextBox companyNameTextBox;
        private TextBox phoneTextBox;
        private TextBox contactNameTextBox;
        private TextBox stateTextBox;
        private TextBox streetTextBox;
        private TextBox zipTextBox;
        private TextBox cityTextBox;
        private LinkLabel previewLink;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private TextBox countryTextBox;
        private Label label16;
        private LinkLabel linkLabelCustomsFields;
        private Label labelCustomsFieldsNote;
        private TextBox taxIdTextBox;
        private Label label17;
        private TextBox emailTextBox;
        private Label label18;
        private Label label19;
        private ComboBox comboBoxLetterType;
        private Label label20;

        /// <summary>
        /// Null until SetSettings is called, and every settings-based method dereferences it
        /// without a check.
        /// </summary>
        private ManifestSettings _manifest;

        #endregion

        public ManifestSettings GetSettings()
        {
            return _manifest;
        }

        public void SetSettings(ManifestSettings settings)
        {
            _manifest = settings;
        }

        /// <summary>
        /// Browsable(true) exposes the property in the designer's property grid. The getter reports
        /// only the link's visibility, while the setter shows or hides the link and its note
        /// together.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public bool CustomsFieldsVisible
        {
            get { return linkLabelCustomsFields.Visible; }
            set
            {
                linkLabelCustomsFields.Visible = value;
                labelCustomsFieldsNote.Visible = value;
            }
        }

        #region public props
        /// <summary>
        /// Lines of the last manifest text accepted in the preview, split on StringTable.uI() with
        /// empty entries dropped. Field changes leave them in place, so every later rebuild merges
        /// them again; only the next accepted preview replaces them.
        /// </summary>
        public List<string> manifestLines = new List<string>();
        #endregion

        /// <summary>
        /// Cached manifest text, either rebuilt by UpdateManifest or taken as it is from the
        /// preview dialog.
        /// </summary>
        private string _CurrentManifest = String.Empty;

        public Address(bool isReadOnly)
        {
            // Must run first, because it creates the controls the following lines configure.
            InitializeComponent();

            _readonly = isReadOnly;
            SaveButtonText = Resources.strImportExportWizard_SaveButtonText_SaveManifest;
            ShowSaveButton = true;
            // Moving from no selection to index 0 raises SelectedIndexChanged, so Field_Changed
            // already runs once during construction.
            comboBoxLetterType.SelectedIndex = 0;
        }

        #region Public methds
        /// <summary>
        /// Once the user has accepted an edit in the preview, the stored text is returned as it is
        /// until a field changes; then it is rebuilt with the edited lines merged in.
        /// </summary>
        public string GetManifest()
        {
            // With no accepted edit, the text is rebuilt on every call, so it tracks the current
            // field values.
            if (!ManifestChanged)
            {
                UpdateManifest();    
            }

            return _CurrentManifest;
        }
        #endregion

        #region properies

        public string GetCompanyName()
        {
            return companyNameTextBox.Text;
        }

        public void SetCompanyName(string value)
        {
            companyNameTextBox.Text = value;
        }

        public string GetContactName()
        {
            return contactNameTextBox.Text;
        }

        public void SetContactName(string value)
        {
            contactNameTextBox.Text = value;
        }

        public string GetStreet()
        {
            return streetTextBox.Text;
        }

        public void SetStreet(string value)
        {
            streetTextBox.Text = value;
        }

        public string GetCity()
        {
            return cityTextBox.Text;
        }

        public void SetCity(string value)
        {
            cityTextBox.Text = value;
        }

        public string GetState()
        {
            return stateTextBox.Text;
        }

        public void SetState(string value)
        {
            stateTextBox.Text = value;
        }

        public string GetZip()
        {
            return zipTextBox.Text;
        }

        public void SetZip(string value)
        {
            zipTextBox.Text = value;
        }

        public string GetPhone()
        {
            return phoneTextBox.Text;
        }

        public void SetPhone(string value)
        {
            phoneTextBox.Text = value;
        }

        public string GetCountry()
        {
            return countryTextBox.Text;
        }

        public void SetCountry(string value)
        {
            countryTextBox.Text = value;
        }

        public string GetTaxId()
        {
            return taxIdTextBox.Text;
        }

        public void SetTaxId(string value)
        {
            taxIdTextBox.Text = value;
        }

        public string GetEmail()
        {
            // Trimmed, so surrounding spaces are neither saved by SaveToSettings nor counted by
            // IsValid.
            return emailTextBox.Text.Trim();
        }

        public void SetEmail(string value)
        {
            emailTextBox.Text = value;
        }

        /// <summary>
        /// Each setter raises TextChanged when the text actually differs, so loading runs
        /// Field_Changed. That resets ManifestChanged and refreshes validity. A ServiceLevel equal
        /// to StringTable.aDP() (case-sensitive) selects item 0, any other non-empty value selects
        /// item 1, and null or empty falls back to 0.
        /// </summary>
        public void LoadFromSettings()
        {
            SetCompanyName(GetSettings().GetAddress().Company);
            SetContactName(GetSettings().GetAddress().Name);
            SetStreet(GetSettings().GetAddress().Street1);
            SetCity(GetSettings().GetAddress().City);
            SetState(GetSettings().GetAddress().StateOrProvince);
            SetZip(GetSettings().GetAddress().PostalCode);
            SetPhone(GetSettings().GetAddress().PhoneNumber);
            SetCountry(GetSettings().GetAddress().Country);
            SetTaxId(GetSettings().GetAddress().TaxId);
            SetEmail(GetSettings().GetAddress().NotificationEmail);

            if (!String.IsNullOrEmpty(GetSettings().GetAddress().ServiceLevel))
            {
                comboBoxLetterType.SelectedIndex = GetSettings().GetAddress().ServiceLevel.Equals(StringTable.aDP()) ? 0 : 1;
            }
            else
            {
                comboBoxLetterType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// UpdateManifest calls this before turning settings into text, so the manifest reflects
        /// what is on screen. The combo's item text, not its index, is written to ServiceLevel.
        /// With no selection, the earlier ServiceLevel is kept.
        /// </summary>
        public void SaveToSettings()
        {
            GetSettings().GetAddress().Company = GetCompanyName();
            GetSettings().GetAddress().Name = GetContactName();
            GetSettings().GetAddress().Street1 = GetStreet();
            GetSettings().GetAddress().City = GetCity();
            GetSettings().GetAddress().PostalCode = GetZip();
            GetSettings().GetAddress().StateOrProvince = GetState();
            GetSettings().GetAddress().PhoneNumber = GetPhone();
            GetSettings().GetAddress().Country = GetCountry();
            GetSettings().GetAddress().TaxId = GetTaxId();
            GetSettings().GetAddress().NotificationEmail = GetEmail();

            if (comboBoxLetterType.SelectedItem != null)
            {
                GetSettings().GetAddress().ServiceLevel = comboBoxLetterType.SelectedItem.ToString();
            }
        }
        #endregion

        #region validation

        /// <summary>
        /// Whitespace-only text counts as empty. Country and tax id are not required; every other
        /// text field is.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return !String.IsNullOrEmpty(phoneTextBox.Text.Trim())
                    && !String.IsNullOrEmpty(zipTextBox.Text.Trim())
                    && !String.IsNullOrEmpty(stateTextBox.Text.Trim())
                    && !String.IsNullOrEmpty(cityTextBox.Text.Trim())
                    && !String.IsNullOrEmpty(companyNameTextBox.Text.Trim())
                    && !String.IsNullOrEmpty(streetTextBox.Text.Trim())
                    && !String.IsNullOrEmpty(contactNameTextBox.Text.Trim())
                    && !String.IsNullOrEmpty(GetEmail());
            }
        }
        #endregion

        #region event hendlers

        private void previewLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog starts from GetManifest(), which first saves the fields to settings. On
            // OK, the edited text becomes the cached manifest and its non-empty lines replace
            // manifestLines. On cancel, nothing changes.
            PreviewManifest form = new PreviewManifest();

            form.Content = GetManifest();

            if (DialogResult.OK == form.ShowDialog(this))
            {
                _CurrentManifest = form.Content;
                ManifestChanged = true;
                var tempSplit = _CurrentManifest.Split(new [] { StringTable.uI() },
                                                       StringSplitOptions.RemoveEmptyEntries);
                manifestLines.Clear();
                foreach (var s in tempSplit)
                {
                    manifestLines.Add(s);
                }
            }
        }

        /// <summary>
        /// Shared by every text box and by the letter-type combo. Preview is only possible while
        /// all required fields are filled, and the wizard is told the new validity through Sheet when
        /// one is attached.
        /// </summary>
        private void Field_Changed(object sender, EventArgs e)
        {
            // Any edit invalidates an accepted preview, so the next GetManifest rebuilds the text
            // and merges manifestLines in again.
            ManifestChanged = false;
            bool isValid = IsValid;
            if (Sheet != null)
            {
                Sheet.SetNextEnabled(isValid);
            }
            previewLink.Enabled = isValid;
            base.NotifyStepChanged();
        }

        #endregion


        #region private members

        /// <summary>
        /// Settings are saved from the fields before ToString, so the generated text is current.
        /// With no accepted edit, the result is exactly the settings text. Otherwise the edited
        /// lines are merged with the generated lines, which are split the same way as the preview
        /// text.
        /// </summary>
        private void UpdateManifest()
        {
            SaveToSettings();

            _CurrentManifest = String.Empty;

            _CurrentManifest += GetSettings().ToString();

            if (manifestLines.Count > 0)
            {
                _CurrentManifest = MergeManifestWithUnkonwList(manifestLines,
                                                               _CurrentManifest.Split(new[] { StringTable.uI() },
                                                                                      StringSplitOptions.
                                                                                          RemoveEmptyEntries));
            }
        }

        /// <summary>
        /// Combines the lines last accepted in the preview with freshly generated lines. The first
        /// pass strips from the edited lines the aDp and aDQ blocks whose header the generated text
        /// also has. The second keeps each remaining edited line, taking its value from a matching
        /// generated line where one exists. The last adds each generated line whose key no kept
        /// line shares.
        /// </summary>
        private string MergeManifestWithUnkonwList(List<string> unkownList, string[] manifestList)
        {
            // Works on a copy, so the removals below leave manifestLines intact.
            unkownList = new List<string>(unkownList);
            var tempList = new List<string>();
            var originalUnkownListFormShipperModificationIndex = -1;
            var originalUnkownListFormReceiverModificationIndex = -1;
            var isContentChanged = false;

            for (int i = 0; i < unkownList.Count; i++)
            {
                string temp = unkownList[i];
                
                // An aDp line whose key also appears among the generated lines starts the removal.
                // From there on, every line starting with XC or aDp, this one included, is
                // dropped. RemoveAt(i--) keeps the index on the element that slides into the
                // removed slot.
                if (temp.Trim().Equals(StringTable.aDp()) && IsEquavilent(manifestList, temp))
                {
                    originalUnkownListFormShipperModificationIndex = i;
                }
                if (originalUnkownListFormShipperModificationIndex > -1 && i >= originalUnkownListFormShipperModificationIndex)
                {
                    if (temp.Trim().StartsWith(StringTable.XC()) || temp.Trim().StartsWith(StringTable.aDp()))
                    {
                        unkownList.RemoveAt(i--);
                    }
                }

                // A matching aDQ line is dropped together with the run of following lines that
                // begin with a space character. The first line without a leading space ends the
                // run and is kept.
                if (temp.Trim().Equals(StringTable.aDQ()) && IsEquavilent(manifestList, temp))
                {
                    originalUnkownListFormReceiverModificationIndex = i;
                    isContentChanged = true;
                    unkownList.RemoveAt(i--);           
                    continue;
                }
                if (originalUnkownListFormReceiverModificationIndex > -1 && i >= originalUnkownListFormReceiverModificationIndex)
                {
                    if (isContentChanged)
                    {
                        if (temp.Length > 0 && temp[0] == ' ')
                        {
                            unkownList.RemoveAt(i--);
                            continue;
                        }
                        else
                        {
                            isContentChanged = false;
                        }
                    }                    
                }
            }

            for (int i = 0; i < unkownList.Count; i++)
            {
                string temp = unkownList[i];

                // Trimming happens only when the step is not read-only.
                if (!_readonly && temp.ToLower().Contains(StringTable.aDr()))
                {
                    temp = temp.Trim();
                }

                bool hasEqual = false;
                // Empty lines, including ones that became empty through trimming, are dropped,
                // because the add below sits inside this check.
                if (!String.IsNullOrEmpty(temp))
                {
                    // An aDp or aDQ line with no counterpart among the generated lines is dropped
                    // and marks the start of its block. Later lines beginning with XC (after aDp)
                    // or aBv (after aDQ) are dropped as well.
                    if (temp.Trim().Equals(StringTable.aDp()) && !IsEquavilent(manifestList, temp))
                    {
                        originalUnkownListFormShipperModificationIndex = i;
                        continue;
                    }
                    if (originalUnkownListFormShipperModificationIndex > -1 && i >= originalUnkownListFormShipperModificationIndex && temp.Trim().StartsWith(StringTable.XC()))
                    {
                        continue;
                    }

                    if (temp.Trim().Equals(StringTable.aDQ()) && !IsEquavilent(manifestList, temp))
                    {
                        originalUnkownListFormReceiverModificationIndex = i;
                        continue;
                    }
                    if (originalUnkownListFormReceiverModificationIndex > -1 && i >= originalUnkownListFormReceiverModificationIndex && temp.Trim().StartsWith(StringTable.aBv()))
                    {
                        continue;
                    }
                    // An aDS line is dropped when the settings value from GetLogPath() is null or empty.
                    if (temp.StartsWith(StringTable.aDS()) && string.IsNullOrEmpty(GetSettings().GetLogPath()))
                    {
                        continue;
                    }
                        
                    var searchedTag = GetManifestReplacementString(temp);
                    var shipperTagIndex = -1;
                    var shipperBlockEndIndex = -1;
                    var receiverTagIndex = -1;
                    var receiverBlockEndIndex = -1;
                    // Block bounds are found during this scan. Until a block's closing line is
                    // reached, its end index is still -1, so every later line counts as inside the
                    // block. The end is the last line starting with XC (or aBv) whose next line
                    // does not, and the final generated line is never taken as an end.
                    for (int j = 0; j < manifestList.GetLength(0); j++)
                    {
                        var tempString = manifestList[j];

                        if (tempString.Trim().Equals(StringTable.aDp()))
                        {
                            shipperTagIndex = j;
                        }
                        if (shipperTagIndex > -1 && j > shipperTagIndex && j < manifestList.GetLength(0) - 1 &&
                             !manifestList[j + 1].Trim().StartsWith(StringTable.XC())
                             && manifestList[j].Trim().StartsWith(StringTable.XC()))
                        {
                            shipperBlockEndIndex = j;
                        }
                        if (tempString.Trim().Equals(StringTable.aDQ()))
                        {
                            receiverTagIndex = j;
                        }
                        if (receiverTagIndex > -1 && j > receiverTagIndex && j < manifestList.GetLength(0) - 1 &&
                            !manifestList[j + 1].Trim().StartsWith(StringTable.aBv()) 
                            && manifestList[j].Trim().StartsWith(StringTable.aBv()))
                        {
                            receiverBlockEndIndex = j;
                        }

                        var str = tempString;
                        // An exact text match counts only inside the block following the aDp or
                        // aDQ line. Outside those blocks the scan goes on, and the line may still
                        // match by key below.
                        if (temp.Equals(str))
                        {
                            if (
                                !(shipperTagIndex > -1 && j > shipperTagIndex && (shipperBlockEndIndex == -1 || j <= shipperBlockEndIndex))
                                &&
                                    !(receiverTagIndex > -1 &&
                                      j > receiverTagIndex &&
                                      (receiverBlockEndIndex == -1 ||
                                        j <= receiverBlockEndIndex)))

                            {
                                continue;
                            }

                            tempList.Add(str);
                            hasEqual = true;
                            break;
                        }
                        // On a key match, the edited line keeps everything before the last
                        // occurrence of its own ManifestLine.ValueOf part and takes the generated
                        // line's value instead. For example, if ValueOf gives "old" for "  X old"
                        // and "new" for the generated line, the result is "  X new". An empty key
                        // matches any generated line. An edited line with no value keeps scanning.
                        if (String.IsNullOrEmpty(searchedTag) || searchedTag.Equals(GetManifestReplacementString(str)))
                        {
                            var tag = ManifestLine.ValueOf(temp);
                            var userDefReplacement = ManifestLine.ValueOf(str);

                            if (!String.IsNullOrEmpty(tag))
                            {
                                tempList.Add(temp.Remove(temp.LastIndexOf(tag)) + userDefReplacement);
                                hasEqual = true;
                                break;
                            }
                        }
                    }
                    // Lines with no match are kept exactly as edited.
                    if (!hasEqual)
                    {
                        tempList.Add(temp);
                    }
                }
            }
            // If no kept line contains any of these six markers, all edited lines are discarded.
            // The result is then just the generated lines in their own order, since none of them
            // is found in the empty list.
            bool isTag = false;
            foreach (string str in tempList)
            {
                if (str.Contains(StringTable.aDs()) || str.Contains(StringTable.aDT()) || str.Contains(StringTable.aDt()) || str.Contains(StringTable.aDU()) || str.Contains(StringTable.aDq()) || str.Contains(StringTable.uR()))
                {
                    isTag = true;
                }
            }

            if (!isTag)
            {
                tempList.Clear();
            }

            // Generated lines whose key matches no kept line are added. Keys aDu, aDV, aDv and aDW
            // go right after the first line equal to aDq once trimmed. Keys aDr, aDw, aDX and aDx
            // go right after the first line starting with aDR. All others are appended. Each
            // insert uses the same position, so A then B end up as B, A. If the anchor is missing,
            // FindIndex returns -1 and the line goes to the start.
            foreach (string str in manifestList)
            {
                if (!IsEquavilent(tempList, str))
                {
                    var trimStr = str.Trim();
                    var tagStr = GetManifestReplacementString(trimStr);
                    if (tagStr.Equals(StringTable.aDu()) || tagStr.Equals(StringTable.aDV()) || tagStr.Equals(StringTable.aDv()) || tagStr.Equals(StringTable.aDW()))
                    {
                        tempList.Insert(tempList.FindIndex(l => l.Trim().Equals(StringTable.aDq())) + 1, str);
                    }
                    else if (tagStr.Equals(StringTable.aDr()) || tagStr.Equals(StringTable.aDw()) || tagStr.Equals(StringTable.aDX()) || tagStr.Equals(StringTable.aDx()))
                    {
                        tempList.Insert(tempList.FindIndex(l => l.Trim().StartsWith(StringTable.aDR())) + 1, str);
                    }
                    else
                    {
                        tempList.Add(str);
                    }
                }
            }

            // Every line, the last included, is followed by StringTable.uI(); an empty list gives
            // an empty string.
            var result = String.Empty;
            foreach (var str in tempList)
            {
                result = result + str + StringTable.uI();
            }
            return result;
        }

        /// <summary>
        /// Returns the key used to pair lines. If the line contains xM and its trimmed form does
        /// not start with aBv, the key is the trimmed text before the first xM. For example,
        /// trimmed "K" + xM + "V" gives "K", and a line starting with xM gives an empty key.
        /// Otherwise the whole untrimmed line is the key, so leading spaces count.
        /// </summary>
        private static string GetManifestReplacementString(string str)
        {
            if (String.IsNullOrEmpty(str))
            {
                return String.Empty;
            }
            if (str.Contains(StringTable.xM()))
            {
                return !str.Trim().StartsWith(StringTable.aBv())
                           ? str.Trim().Substring(0, str.Trim().IndexOf(StringTable.xM()))
                           : str;
            }
            return str;
        }

        /// <summary>
        /// True when any element shares str's key. An empty key never matches, so such a line is
        /// not equivalent to anything, not even an identical line.
        /// </summary>
        private static bool IsEquavilent(IEnumerable<string> tempList, string str)
        {

            var temp = GetManifestReplacementString(str);
            foreach (var s in tempList)
            {
                if (!String.IsNullOrEmpty(temp))
                {
                    if (GetManifestReplacementString(s).Equals(temp))
                        return true;
                }

            }
            return false;
        }

        private void UserFormLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The customs dialog is filled from the address settings and receives _readonly. On
            // OK, the address is flagged as having customs data and every value is copied back.
            // Field_Changed then marks the manifest for rebuilding and refreshes validity. Cancel
            // leaves the settings untouched.
            USCustomsManifestFields form = new USCustomsManifestFields();
            form.SetReadOnly(_readonly);

            form.SetDataDescription(GetSettings().GetAddress().DataDescription);
            form.SetEncryptionClassification(GetSettings().GetAddress().EncryptionClassification);
            form.SetEncryptedData(GetSettings().GetAddress().EncryptedData);
            form.SetExportCertifierName(GetSettings().GetAddress().ExportCertifierName);
            form.SetDeviceDescription(GetSettings().GetAddress().DeviceDescription);
            form.SetDeviceValue(GetSettings().GetAddress().DeviceValue);
            form.SetTypeOfExport(GetSettings().GetAddress().TypeOfExport);
            form.SetRequiresExportLicense(GetSettings().GetAddress().RequiresExportLicense);
            form.SetCountryOfOrigin(GetSettings().GetAddress().GetCountryOfOrigin());

            if (form.ShowDialog(this) == DialogResult.OK)
            {
                GetSettings().GetAddress().SetHasCustoms(true);
                GetSettings().GetAddress().ExportCertifierName = form.GetExportCertifierName();
                GetSettings().GetAddress().DeviceDescription = form.GetDeviceDescription();
                GetSettings().GetAddress().DeviceValue = form.GetDeviceValue();
                GetSettings().GetAddress().TypeOfExport = form.GetTypeOfExport();
                GetSettings().GetAddress().RequiresExportLicense = form.GetRequiresExportLicense();
                GetSettings().GetAddress().SetCountryOfOrigin(form.GetCountryOfOrigin());
                GetSettings().GetAddress().DataDescription = form.GetDataDescription();
                GetSettings().GetAddress().EncryptionClassification = form.GetEncryptionClassification();
                GetSettings().GetAddress().EncryptedData = form.GetEncryptedData();

                Field_Changed(sender, e);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when present; base.Dispose runs in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies their resource settings under names taken from
        /// StringTable, and wires the events. Each text box's TextChanged and the combo's
        /// SelectedIndexChanged go to Field_Changed, the preview link to previewLink_LinkClicked,
        /// and the customs link to UserFormLink_LinkClicked. The combo is a DropDownList with two
        /// resource items, so indexes 0 and 1 are the only selections. SuspendLayout defers layout
        /// until every control has been added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Address));
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.companyNameTextBox = new TextBox();
            this.phoneTextBox = new TextBox();
            this.contactNameTextBox = new TextBox();
            this.stateTextBox = new TextBox();
            this.streetTextBox = new TextBox();
            this.zipTextBox = new TextBox();
            this.cityTextBox = new TextBox();
            this.previewLink = new LinkLabel();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label13 = new Label();
            this.label14 = new Label();
            this.label15 = new Label();
            this.countryTextBox = new TextBox();
            this.label16 = new Label();
            this.linkLabelCustomsFields = new LinkLabel();
            this.labelCustomsFieldsNote = new Label();
            this.taxIdTextBox = new TextBox();
            this.label17 = new Label();
            this.emailTextBox = new TextBox();
            this.label18 = new Label();
            this.label19 = new Label();
            this.comboBoxLetterType = new ComboBox();
            this.label20 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, StringTable.CachedString217());
            this.label1.Name = StringTable.CachedString217();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, StringTable.CachedString252());
            this.label2.Name = StringTable.CachedString252();
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, StringTable.Go());
            this.label3.Name = StringTable.Go();
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, StringTable.aDY());
            this.label4.Name = StringTable.aDY();
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, StringTable.aDy());
            this.label5.Name = StringTable.aDy();
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, StringTable.aDZ());
            this.label6.Name = StringTable.aDZ();
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, StringTable.aDz());
            this.label7.Name = StringTable.aDz();
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, StringTable.adA());
            this.label8.Name = StringTable.adA();
            // 
            // companyNameTextBox
            // 
            resources.ApplyResources(this.companyNameTextBox, StringTable.CachedString177());
            this.companyNameTextBox.Name = StringTable.CachedString177();
            this.companyNameTextBox.TextChanged += new EventHandler(this.Field_Changed);
            // 
            // phoneTextBox
            // 
            this.phoneTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.phoneTextBox, StringTable.ada());
            this.phoneTextBox.Name = StringTable.ada();
            this.phoneTextBox.TextChanged += new EventHandler(this.Field_Changed);
            // 
            // contactNameTextBox
            // 
            resources.ApplyResources(this.contactNameTextBox, StringTable.adB());
            this.contactNameTextBox.Name = StringTable.adB();
            this.contactNameTextBox.TextChanged += new EventHandler(this.Field_Changed);
            // 
            // stateTextBox
            // 
            resources.ApplyResources(this.stateTextBox, StringTable.adb());
            this.stateTextBox.Name = StringTable.adb();
            this.stateTextBox.TextChanged += new EventHandler(this.Field_Changed);
            // 
            // streetTextBox
            // 
            resources.ApplyResources(this.streetTextBox, StringTable.adC());
            this.streetTextBox.Name = StringTable.adC();
            this.streetTextBox.TextChanged += new EventHandler(this.Field_Changed);
            // 
            // zipTextBox
            // 
            resources.ApplyResources(this.zipTextBox, StringTable.gU());
            this.zipTextBox.Name = StringTable.gU();
            this.zipTextBox.TextChanged += new EventHandler(this.Field_Changed);
            // 
            // cityTextBox
            // 
            resources.ApplyResources(this.cityTextBox, StringTable.adc());
            this.cityTextBox.Name = StringTable.adc();
            this.cityTextBox.TextChanged += new EventHandler(this.Field_Changed);
            // 
            // previewLink
            // 
            resources.ApplyResources(this.previewLink, StringTable.adD());
            this.previewLink.Name = StringTable.adD();
            this.previewLink.TabStop = true;
            this.previewLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.previewLink_LinkClicked);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, StringTable.@add());
            this.label9.Name = StringTable.@add();
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, StringTable.adE());
            this.label10.Name = StringTable.adE();
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, StringTable.ade());
            this.label11.Name = StringTable.ade();
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, StringTable.adF());
            this.label12.Name = StringTable.adF();
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, StringTable.adf());
            this.label13.Name = StringTable.adf();
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, StringTable.adG());
            this.label14.Name = StringTable.adG();
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, StringTable.adg());
            this.label15.Name = StringTable.adg();
            // 
            // countryTextBox
            // 
            this.countryTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.countryTextBox, StringTable.adH());
            this.countryTextBox.Name = StringTable.adH();
            this.countryTextBox.TextChanged += new EventHandler(this.Field_Changed);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, StringTable.adh());
            this.label16.Name = StringTable.adh();
            // 
            // linkLabelCustomsFields
            // 
            resources.ApplyResources(this.linkLabelCustomsFields, StringTable.adI());
            this.linkLabelCustomsFields.Name = StringTable.adI();
            this.linkLabelCustomsFields.TabStop = true;
            this.linkLabelCustomsFields.UseCompatibleTextRendering = true;
            this.linkLabelCustomsFields.LinkClicked += new LinkLabelLinkClickedEventHandler(this.UserFormLink_LinkClicked);
            // 
            // labelCustomsFieldsNote
            // 
            resources.ApplyResources(this.labelCustomsFieldsNote, StringTable.adi());
            this.labelCustomsFieldsNote.Name = StringTable.adi();
            // 
            // taxIdTextBox
            // 
            this.taxIdTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.taxIdTextBox, StringTable.adJ());
            this.taxIdTextBox.Name = StringTable.adJ();
            this.taxIdTextBox.TextChanged += new EventHandler(this.Field_Changed);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, StringTable.adj());
            this.label17.Name = StringTable.adj();
            // 
            // emailTextBox
            // 
            resources.ApplyResources(this.emailTextBox, StringTable.adK());
            this.emailTextBox.Name = StringTable.adK();
            this.emailTextBox.TextChanged += new EventHandler(this.Field_Changed);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, StringTable.adk());
            this.label18.Name = StringTable.adk();
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, StringTable.adL());
            this.label19.Name = StringTable.adL();
            // 
            // comboBoxLetterType
            // 
            this.comboBoxLetterType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLetterType.FormattingEnabled = true;
            this.comboBoxLetterType.Items.AddRange(new object[] {
                resources.GetString(StringTable.adl()),
                resources.GetString(StringTable.adM())});
            resources.ApplyResources(this.comboBoxLetterType, StringTable.adm());
            this.comboBoxLetterType.Name = StringTable.adm();
            this.comboBoxLetterType.SelectedIndexChanged += new EventHandler(this.Field_Changed);
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, StringTable.adN());
            this.label20.Name = StringTable.adN();
            // 
            // Address
            // 
            resources.ApplyResources(this, StringTable.CachedString34());
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxLetterType);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.emailTextBox);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.taxIdTextBox);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.labelCustomsFieldsNote);
            this.Controls.Add(this.linkLabelCustomsFields);
            this.Controls.Add(this.countryTextBox);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.previewLink);
            this.Controls.Add(this.cityTextBox);
            this.Controls.Add(this.zipTextBox);
            this.Controls.Add(this.streetTextBox);
            this.Controls.Add(this.stateTextBox);
            this.Controls.Add(this.contactNameTextBox);
            this.Controls.Add(this.phoneTextBox);
            this.Controls.Add(this.companyNameTextBox);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = StringTable.adn();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
