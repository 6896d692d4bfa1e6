/*
 * Edits one S3 bucket lifecycle rule in a modal dialog: a key prefix, an enabled flag, moving
 * current objects to GLACIER or STANDARD_IA by day count or date, their expiration, and the same
 * three actions for noncurrent versions counted in days. Set Bucket before Browse is used, since
 * it stores the bucket whose connection the folder browser needs and fills the description's
 * placeholder. The Rule setter copies an existing rule into the controls. The Rule getter rewrites
 * that same rule object (or a new one) from the controls each time it is read. Checkbox handlers
 * enable the matching input and keep OK enabled while any action is ticked, the three day/date
 * controls share one days-or-date mode, and btnOK_Click checks ordering rules before closing with
 * OK.
 */
namespace TorbeRo.Explorer.Console.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Forms;
    using Shared.Dialogs;
    using S3Client;
    using S3Client.Data;
    using S3 = TorbeRo.S3Client.S3;

    [Obfuscation(Exclude = true)]
    public class ObjectExpirationRule : BaseDialog
    {
        /// <summary>
        /// Bucket whose name fills the description and whose connection the folder browser uses; it
        /// stays null until Bucket is set, and btnBrowse_Click dereferences it.
        /// </summary>
        private BucketItem2 m_bucket;
        /// <summary>
        /// Rule last passed to the Rule setter, or created by the first getter read; the getter
        /// changes and returns this same instance.
        /// </summary>
        private LifecycleRule m_rule;
        /// <summary>
        /// Reentrancy guard for the three day/date Changed handlers, so a mode copied from one
        /// control is not copied back if setting DaysSelected raises the other controls' Changed
        /// events.
        /// </summary>
        private bool m_skipDayDateControlChanged; 

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.CheckBox chkEnable;
        private TorbeRo.Shared.Controls.NoteControl noteControl;
        private System.Windows.Forms.CheckBox chkArchiveToGlacier;
        private TorbeRo.Explorer.Console.Controls.DayDateControl archiveToGlacierDayDate;
        private TorbeRo.Explorer.Console.Controls.DayDateControl expirationDayDate;
        private System.Windows.Forms.CheckBox chkExpiration;
        private System.Windows.Forms.Label lblVersioning;
        private System.Windows.Forms.CheckBox chkArchiveToGlacierNoncurrentVersion;
        private System.Windows.Forms.NumericUpDown numArchiveToGlacierNoncurrentVersion;
        private System.Windows.Forms.Label lblArchiveToGlacierDays;
        private System.Windows.Forms.Label lblExpirationDays;
        private System.Windows.Forms.NumericUpDown numExpirationNoncurrentVersion;
        private System.Windows.Forms.CheckBox chkExpirationNoncurrentVersion;
        private System.Windows.Forms.Label lineVersioning;
        private System.Windows.Forms.CheckBox chkChangeToIA;
        private TorbeRo.Explorer.Console.Controls.DayDateControl changeToIADayDate;
        private System.Windows.Forms.CheckBox chkChangeToIANoncurrentVersion;
        private System.Windows.Forms.NumericUpDown numChangeToIANoncurrentVersion;
        private System.Windows.Forms.Label lblChangeToIADays;

	    /// <summary>
	    /// Write-only; the current description text serves as the format pattern and is replaced,
	    /// so a later set formats the already filled text, not the original pattern.
	    /// </summary>
	    public BucketItem2 Bucket
	    {
		    set
		    {
		        m_bucket = value;

                lblDescription.Text = string.Format(lblDescription.Text, m_bucket.BucketName);
		    }
	    }

	    public LifecycleRule Rule
	    {
		    get
		    {
		        // A read with no prior set starts from an empty rule, so the result holds only
		        // what the controls describe.
		        if (m_rule == null)
                {
                   m_rule = new LifecycleRule(); 
                }              

                m_rule.Prefix = txtPath.Text;
                m_rule.Enabled = chkEnable.Checked;
                // The current-object transition list is rebuilt on every read, so repeated reads
                // never pile up duplicate entries; when both boxes are ticked the GLACIER entry
                // comes first, then STANDARD_IA.
                m_rule.Transition = null;

                if (chkArchiveToGlacier.Checked)
		        {
                    if (m_rule.Transition == null)
                    {
                        m_rule.Transition = new List<LifecycleTransition>();
                    }

                    // Days mode stores only a day count; date mode stores only the date part of
                    // the selected time, so a selection of 14:30 on some day becomes midnight of
                    // that day.
                    if (archiveToGlacierDayDate.DaysSelected)
                    {
		                m_rule.Transition.Add(new LifecycleTransition(archiveToGlacierDayDate.DayCount, null, S3.StorageClass.GLACIER));
                    }
                    else
                    {
                        m_rule.Transition.Add(new LifecycleTransition(null, archiveToGlacierDayDate.SelectedDate.Date, S3.StorageClass.GLACIER));
                    }
		        }

                if (chkChangeToIA.Checked)
                {
                    if (m_rule.Transition == null)
                    {
                        m_rule.Transition = new List<LifecycleTransition>();
                    }

                    if (changeToIADayDate.DaysSelected)
                    {
                        m_rule.Transition.Add(new LifecycleTransition(changeToIADayDate.DayCount, null, S3.StorageClass.STANDARD_IA));
                    }
                    else
                    {
                        m_rule.Transition.Add(new LifecycleTransition(null, changeToIADayDate.SelectedDate.Date, S3.StorageClass.STANDARD_IA));
                    }
                }

                // An existing Expiration object is reused and only Days and Date are overwritten,
                // with exactly one of the two left non-null.
                if (chkExpiration.Checked)
                {
                    if (m_rule.Expiration == null)
                    {
                        m_rule.Expiration = new LifecycleExpiration();
                    }

                    if (expirationDayDate.DaysSelected)
                    {
                        m_rule.Expiration.Days = expirationDayDate.DayCount;
                        m_rule.Expiration.Date = null;
                    }
                    else
                    {
                        m_rule.Expiration.Days = null;
                        m_rule.Expiration.Date = expirationDayDate.SelectedDate.Date;
                    }
                }
                else
                {
                    // Unticking expiration drops it from the rule entirely.
                    m_rule.Expiration = null;
                }

                // Noncurrent transitions are rebuilt the same way, STANDARD_IA first and GLACIER
                // second; the decimal-to-int casts fit because the numeric boxes cap at 10000000.
                m_rule.NoncurrentVersionTransition = null;

                if (chkChangeToIANoncurrentVersion.Checked)
                {
                    LifecycleNoncurrentVersionTransition noncurrentVersionTransition = new LifecycleNoncurrentVersionTransition((int)numChangeToIANoncurrentVersion.Value, S3.StorageClass.STANDARD_IA);
                    if (m_rule.NoncurrentVersionTransition == null)
                    {
                        m_rule.NoncurrentVersionTransition = new List<LifecycleNoncurrentVersionTransition>();
                    }
                    m_rule.NoncurrentVersionTransition.Add(noncurrentVersionTransition);
                }

                if (chkArchiveToGlacierNoncurrentVersion.Checked)
                {
                    LifecycleNoncurrentVersionTransition noncurrentVersionTransition = new LifecycleNoncurrentVersionTransition((int)numArchiveToGlacierNoncurrentVersion.Value,
                                                                                                                      S3.StorageClass.GLACIER);
                    if (m_rule.NoncurrentVersionTransition == null)
                    {
                        m_rule.NoncurrentVersionTransition = new List<LifecycleNoncurrentVersionTransition>();
                    }
                    m_rule.NoncurrentVersionTransition.Add(noncurrentVersionTransition);
                }


                // As with Expiration, an existing noncurrent expiration object is reused and only
                // Days is replaced; unticking removes it.
                if (chkExpirationNoncurrentVersion.Checked)
                {
                    if (m_rule.NoncurrentVersionExpiration == null)
                    {
                        m_rule.NoncurrentVersionExpiration = new LifecycleNoncurrentVersionExpiration();
                    }

                    m_rule.NoncurrentVersionExpiration.Days = (int)numExpirationNoncurrentVersion.Value;
                }
                else
                {
                    m_rule.NoncurrentVersionExpiration = null;
                }

                return m_rule;
		    }

		    // Precondition: value is not null, as Prefix is read at once. m_rule is stored first
		    // so later getter reads update this same object.
		    set
		    {
		        m_rule = value;

                txtPath.Text = m_rule.Prefix;
                chkEnable.Checked = m_rule.Enabled;

                // Each transition ticks the box for its storage class; if a list holds two
                // transitions of one class, the later one decides the control's values. A
                // date-mode entry with no date keeps the control's current date, which the
                // constructor sets to 30 days past today's UTC date.
                if (m_rule.Transition != null && m_rule.Transition.Count > 0)
                {
                    foreach (LifecycleTransition transition in m_rule.Transition)
                    {
                        if (transition.StorageClass == S3.StorageClass.GLACIER)
                        {
                            chkArchiveToGlacier.Checked = true;

                            if (transition.Days == null)
                            {
                                archiveToGlacierDayDate.DaysSelected = false;
                                
                                if (transition.Date != null)
                                {
                                    archiveToGlacierDayDate.SelectedDate = transition.Date.Value;
                                }
                            }
                            else
                            {
                                archiveToGlacierDayDate.DaysSelected = true;
                                archiveToGlacierDayDate.DayCount = transition.Days.Value;
                            }
                        }

                        if (transition.StorageClass == S3.StorageClass.STANDARD_IA)
                        {
                            chkChangeToIA.Checked = true;

                            if (transition.Days == null)
                            {
                                changeToIADayDate.DaysSelected = false;

                                if (transition.Date != null)
                                {
                                    changeToIADayDate.SelectedDate = transition.Date.Value;
                                }
                            }
                            else
                            {
                                changeToIADayDate.DaysSelected = true;
                                changeToIADayDate.DayCount = transition.Days.Value;
                            }
                        }
                    }
                }
                else
                {
                    chkArchiveToGlacier.Checked = false;
                }

                // Expiration picks days mode when Days is set, otherwise date mode with the stored
                // date if any.
                if (m_rule.Expiration != null)
                {
                    chkExpiration.Checked = true;

                    if (m_rule.Expiration.Days == null)
                    {
                        expirationDayDate.DaysSelected = false;               
                        if (m_rule.Expiration.Date != null)
                        {
                            expirationDayDate.SelectedDate = m_rule.Expiration.Date.Value;
                        }
                    }
                    else
                    {
                        expirationDayDate.DaysSelected = true;
                        expirationDayDate.DayCount = m_rule.Expiration.Days.Value;
                    }
                }
                else
                {
                    chkExpiration.Checked = false;
                }

                // Noncurrent entries without Days leave the numeric box at its current value;
                // setting NumericUpDown.Value outside its Minimum and Maximum throws
                // ArgumentOutOfRangeException, so a stored count above 10000000 fails here.
                if (m_rule.NoncurrentVersionTransition != null)
                {
                    foreach(LifecycleNoncurrentVersionTransition noncurrentVersionTransition in m_rule.NoncurrentVersionTransition)
                    {
                        if (noncurrentVersionTransition.StorageClass == S3.StorageClass.STANDARD_IA)
                        {
                            chkChangeToIANoncurrentVersion.Checked = true;

                            if (noncurrentVersionTransition.Days != null)
                            {
                                numChangeToIANoncurrentVersion.Value = noncurrentVersionTransition.Days.Value;
                            }
                        }

                        if (noncurrentVersionTransition.StorageClass == S3.StorageClass.GLACIER)
                        {
                            chkArchiveToGlacierNoncurrentVersion.Checked = true;

                            if (noncurrentVersionTransition.Days != null)
                            {
                                numArchiveToGlacierNoncurrentVersion.Value = noncurrentVersionTransition.Days.Value;
                            }
                        }
                    }
                }
                else
                {
                    chkArchiveToGlacierNoncurrentVersion.Checked = false;
                    chkChangeToIANoncurrentVersion.Checked = false;
                }

                // Noncurrent expiration's box has Minimum 1, so a stored Days of 0 would throw
                // when assigned.
                if (m_rule.NoncurrentVersionExpiration != null)
                {
                    chkExpirationNoncurrentVersion.Checked = true;

                    if (m_rule.NoncurrentVersionExpiration.Days != null)
                    {
                        numExpirationNoncurrentVersion.Value = m_rule.NoncurrentVersionExpiration.Days.Value;
                    }
                }
                else
                {
                    chkExpirationNoncurrentVersion.Checked = false;
                }
            }
	    }

	    /// <summary>
	    /// Runs InitializeComponent first, so every control exists before the defaults below are
	    /// applied.
	    /// </summary>
	    public ObjectExpirationRule()
		{
			InitializeComponent();
            // Mono closes a modal form as soon as its DialogResult is set, before the click handler
            // runs; OK leaves it to btnOK_Click, which sets it once every check has passed.
            btnOK.DialogResult = DialogResult.None;

            // Date defaults are 30 days past today's UTC date; the expiration day count minimum is
            // raised to 1 from the designer's 0.
            expirationDayDate.SelectedDate = DateTime.UtcNow.Date.AddDays(30);
		    expirationDayDate.SetMinDays(1);
            archiveToGlacierDayDate.SelectedDate = DateTime.UtcNow.Date.AddDays(30);
            changeToIADayDate.SelectedDate = DateTime.UtcNow.Date.AddDays(30);

            // Noncurrent expiration and IA start at 30 days; the noncurrent GLACIER box keeps its
            // NumericUpDown default of 0.
            numExpirationNoncurrentVersion.Value = 30;
            numChangeToIANoncurrentVersion.Value = 30;
		}

        /// <summary>
        /// OK is enabled only while at least one of the six action boxes is ticked; the prefix and
        /// the enabled flag do not count. Each action checkbox handler calls this after its own
        /// change.
        /// </summary>
        private void OnChanged()
        {
            btnOK.Enabled =  chkArchiveToGlacier.Checked || chkChangeToIA.Checked || chkExpiration.Checked ||
                             chkArchiveToGlacierNoncurrentVersion.Checked || chkChangeToIANoncurrentVersion.Checked || chkExpirationNoncurrentVersion.Checked;

        }

        /// <summary>
        /// Opens the folder browser starting at the current prefix; only an OK result replaces the
        /// prefix with the chosen folder's key, and cancelling leaves the text as it was.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            BrowseFolder browse = new BrowseFolder();
            browse.Init(m_bucket.GetConnection(), m_bucket, txtPath.Text);

            if (browse.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            txtPath.Text = browse.Folder.Key;
        }

        /// <summary>
        /// Each action checkbox enables only its own input, then recomputes whether OK is allowed.
        /// </summary>
        private void chkArchiveToGlacier_CheckedChanged(object sender, EventArgs e)
        {
            archiveToGlacierDayDate.Enabled = chkArchiveToGlacier.Checked;
            OnChanged();
        }

        private void chkChangeToIA_CheckedChanged(object sender, EventArgs e)
        {
            changeToIADayDate.Enabled = chkChangeToIA.Checked;
            OnChanged();
        }

        private void chkExpiration_CheckedChanged(object sender, EventArgs e)
        {
            expirationDayDate.Enabled = chkExpiration.Checked;
            OnChanged();
        }

        /// <summary>
        /// All three day/date controls share one mode; switching any one switches the other two.
        /// The guard is raised before the copies and lowered after, so Changed events they raise
        /// return immediately.
        /// </summary>
        private void archiveToGlacierDayDate_Changed(object sender, EventArgs e)
        {
            if(m_skipDayDateControlChanged) return;
            m_skipDayDateControlChanged = true;

            expirationDayDate.DaysSelected = archiveToGlacierDayDate.DaysSelected;
            changeToIADayDate.DaysSelected = archiveToGlacierDayDate.DaysSelected;

            m_skipDayDateControlChanged = false;
        }

        private void changeToIADayDate_Changed(object sender, EventArgs e)
        {
            if (m_skipDayDateControlChanged) return;
            m_skipDayDateControlChanged = true;

            archiveToGlacierDayDate.DaysSelected = changeToIADayDate.DaysSelected;
            expirationDayDate.DaysSelected = changeToIADayDate.DaysSelected;

            m_skipDayDateControlChanged = false;
        }

        private void expirationDayDate_Changed(object sender, EventArgs e)
        {
            if (m_skipDayDateControlChanged) return;
            m_skipDayDateControlChanged = true;

            archiveToGlacierDayDate.DaysSelected = expirationDayDate.DaysSelected;
            changeToIADayDate.DaysSelected = expirationDayDate.DaysSelected;

            m_skipDayDateControlChanged = false;
        }

        private void chkArchiveToGlacierNoncurrentVersion_CheckedChanged(object sender, EventArgs e)
        {
            numArchiveToGlacierNoncurrentVersion.Enabled = chkArchiveToGlacierNoncurrentVersion.Checked;
            OnChanged();
        }

        private void chkChangeToIANoncurrentVersion_CheckedChanged(object sender, EventArgs e)
        {
            numChangeToIANoncurrentVersion.Enabled = chkChangeToIANoncurrentVersion.Checked;
            OnChanged();
        }

        private void chkExpirationNoncurrentVersion_CheckedChanged(object sender, EventArgs e)
        {
            numExpirationNoncurrentVersion.Enabled = chkExpirationNoncurrentVersion.Checked;
            OnChanged();
        }

        /// <summary>
        /// Checks run in a fixed order; the first failure shows a warning, focuses the offending
        /// input and returns without closing. DialogResult becomes OK only at the end.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Past dates are rejected only in date mode, comparing date parts with today's UTC
            // date, so today itself is accepted.
            if (chkArchiveToGlacier.Checked && !archiveToGlacierDayDate.DaysSelected && archiveToGlacierDayDate.SelectedDate.Date < DateTime.UtcNow.Date)
            {
                MessageBox.Show(this, Properties.Resources.strTransitionDateIsInPast, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                DialogResult = DialogResult.None;
                archiveToGlacierDayDate.Focus();
                return;
            }

            if (chkChangeToIA.Checked && !changeToIADayDate.DaysSelected && changeToIADayDate.SelectedDate.Date < DateTime.UtcNow.Date)
            {
                MessageBox.Show(this, Properties.Resources.strTransitionDateIsInPast, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                DialogResult = DialogResult.None;
                changeToIADayDate.Focus();
                return;
            }

            if (chkExpiration.Checked && !expirationDayDate.DaysSelected && expirationDayDate.SelectedDate.Date < DateTime.UtcNow.Date)
            {
                MessageBox.Show(this, Properties.Resources.strExpirationDateIsInPast, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                DialogResult = DialogResult.None;
                expirationDayDate.Focus();
                return;
            }

            // GLACIER must come strictly before expiration. In days mode 30 against 30 is rejected
            // and 29 against 30 passes; otherwise the selected dates are compared by date part.
            if (chkArchiveToGlacier.Checked && chkExpiration.Checked)
            {
                if(archiveToGlacierDayDate.DaysSelected && expirationDayDate.DaysSelected)
                {
                    if (archiveToGlacierDayDate.DayCount >= expirationDayDate.DayCount)
                    {
                        MessageBox.Show(this, Properties.Resources.strArchiveToGlacierMustBeBeforeExpiration, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                        DialogResult = DialogResult.None;
                        archiveToGlacierDayDate.Focus();
                        return;
                    }
                } else if (archiveToGlacierDayDate.SelectedDate.Date >= expirationDayDate.SelectedDate.Date)
                {
                    MessageBox.Show(this, Properties.Resources.strArchiveToGlacierMustBeBeforeExpiration, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                    DialogResult = DialogResult.None;
                    archiveToGlacierDayDate.Focus();
                    return;
                }
            }

            // Noncurrent GLACIER days must be strictly fewer than noncurrent expiration days, for
            // example 30 against 31 passes.
            if (chkArchiveToGlacierNoncurrentVersion.Checked && chkExpirationNoncurrentVersion.Checked)
            {
                if (numArchiveToGlacierNoncurrentVersion.Value >= numExpirationNoncurrentVersion.Value)
                {
                    MessageBox.Show(this, Properties.Resources.strArchiveToGlacierMustBeBeforeExpiration, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                    DialogResult = DialogResult.None;
                    numArchiveToGlacierNoncurrentVersion.Focus();
                    return;
                }
            }

            // The checks below do not assign DialogResult themselves, so this None keeps the form
            // open when one of them returns.
            DialogResult = DialogResult.None;

            // In days mode GLACIER must be at least 30 days after IA: IA at 30 needs GLACIER at 60
            // or more, so 59 is rejected. In date mode GLACIER only has to fall strictly after the
            // IA date, compared as full DateTime values.
            if (chkArchiveToGlacier.Checked && chkChangeToIA.Checked)
            {
                if(changeToIADayDate.DaysSelected)
                { 
                    if(archiveToGlacierDayDate.DayCount < changeToIADayDate.DayCount + 30)
                    {
                        MessageBox.Show(this, Properties.Resources.ArchivingToGlacier30DaysAfterIA, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        archiveToGlacierDayDate.Focus();
                        return;
                    }
                } else if (archiveToGlacierDayDate.SelectedDate <= changeToIADayDate.SelectedDate)
                {
                    MessageBox.Show(this, Properties.Resources.ArchivingToGlacierAfterIA, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    archiveToGlacierDayDate.Focus();
                    return;
                }
            }

            // Same rule for expiration against IA: IA at 45 days needs expiration at 75 or more;
            // in date mode expiration must be strictly later.
            if (chkExpiration.Checked && chkChangeToIA.Checked)
            {
                if(expirationDayDate.DaysSelected)
                {
                    if (expirationDayDate.DayCount < changeToIADayDate.DayCount + 30)
                    {
                        MessageBox.Show(this, Properties.Resources.Expiration30DaysAfterIA, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        expirationDayDate.Focus();
                        return;
                    }
                } else if(expirationDayDate.SelectedDate <= changeToIADayDate.SelectedDate)
                {
                    MessageBox.Show(this, Properties.Resources.ExpirationAfterIA, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    expirationDayDate.Focus();
                    return;
                }
            }

            // Noncurrent expiration must be strictly after noncurrent IA, so 30 against 30 is
            // rejected.
            if (chkChangeToIANoncurrentVersion.Checked && chkExpirationNoncurrentVersion.Checked)
            {
                if (numExpirationNoncurrentVersion.Value <= numChangeToIANoncurrentVersion.Value)
                {
                    MessageBox.Show(this, Properties.Resources.ExpirationAfterIA, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    numExpirationNoncurrentVersion.Focus();
                    return;
                }
            }

            // The noncurrent IA box itself allows 0, so the 30-day floor is enforced here; the
            // current-object IA control has a designer minimum of 30 instead.
            if (chkChangeToIANoncurrentVersion.Checked)
            {
                if(numChangeToIANoncurrentVersion.Value < 30)
                {
                    MessageBox.Show(this, Properties.Resources.TransitionToIA30Days, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    numChangeToIANoncurrentVersion.Focus();
                    return;
                }
            }

            // Noncurrent GLACIER needs at least 30 days after noncurrent IA: IA at 30 requires
            // GLACIER at 60 or more.
            if (chkChangeToIANoncurrentVersion.Checked && chkArchiveToGlacierNoncurrentVersion.Checked)
            {
                if (numArchiveToGlacierNoncurrentVersion.Value < numChangeToIANoncurrentVersion.Value + 30)
                {
                    MessageBox.Show(this, Properties.Resources.ArchivingToGlacier30DaysAfterIA, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    numArchiveToGlacierNoncurrentVersion.Focus();
                    return;
                }
            }

            // Reached only when every check has passed; setting OK closes the modal dialog with
            // that result.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs the IA checkbox handler once when the form loads, so the IA input's enabled state
        /// and the OK button match the boxes set by Rule or the designer before the user acts.
        /// </summary>
        private void ObjectExpirationRule_Load(object sender, EventArgs e)
        {
            chkChangeToIA_CheckedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Releases designer-created components along with the base dialog's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, applies localized layout from resources and wires the handlers; the
        /// IA day/date control gets a 30-day minimum, the others 0, and btnOK's Click handler is
        /// attached here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectExpirationRule));
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblPath = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.noteControl = new TorbeRo.Shared.Controls.NoteControl();
            this.chkArchiveToGlacier = new System.Windows.Forms.CheckBox();
            this.archiveToGlacierDayDate = new TorbeRo.Explorer.Console.Controls.DayDateControl();
            this.expirationDayDate = new TorbeRo.Explorer.Console.Controls.DayDateControl();
            this.chkExpiration = new System.Windows.Forms.CheckBox();
            this.lblVersioning = new System.Windows.Forms.Label();
            this.chkArchiveToGlacierNoncurrentVersion = new System.Windows.Forms.CheckBox();
            this.numArchiveToGlacierNoncurrentVersion = new System.Windows.Forms.NumericUpDown();
            this.lblArchiveToGlacierDays = new System.Windows.Forms.Label();
            this.lblExpirationDays = new System.Windows.Forms.Label();
            this.numExpirationNoncurrentVersion = new System.Windows.Forms.NumericUpDown();
            this.chkExpirationNoncurrentVersion = new System.Windows.Forms.CheckBox();
            this.lineVersioning = new System.Windows.Forms.Label();
            this.chkChangeToIA = new System.Windows.Forms.CheckBox();
            this.changeToIADayDate = new TorbeRo.Explorer.Console.Controls.DayDateControl();
            this.chkChangeToIANoncurrentVersion = new System.Windows.Forms.CheckBox();
            this.numChangeToIANoncurrentVersion = new System.Windows.Forms.NumericUpDown();
            this.lblChangeToIADays = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numArchiveToGlacierNoncurrentVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numExpirationNoncurrentVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numChangeToIANoncurrentVersion)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // bottomLine
            // 
            resources.ApplyResources(this.bottomLine, "bottomLine");
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.AutoEllipsis = true;
            this.lblDescription.Name = "lblDescription";
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.Name = "lblPath";
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtPath
            // 
            resources.ApplyResources(this.txtPath, "txtPath");
            this.txtPath.Name = "txtPath";
            // 
            // chkEnable
            // 
            resources.ApplyResources(this.chkEnable, "chkEnable");
            this.chkEnable.Checked = true;
            this.chkEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.UseVisualStyleBackColor = true;
            // 
            // noteControl
            // 
            resources.ApplyResources(this.noteControl, "noteControl");
            this.noteControl.BackColor = System.Drawing.Color.Transparent;
            this.noteControl.BoldLabelText = "Note:";
            this.noteControl.Name = "noteControl";
            this.noteControl.TabStop = false;
            // 
            // chkArchiveToGlacier
            // 
            resources.ApplyResources(this.chkArchiveToGlacier, "chkArchiveToGlacier");
            this.chkArchiveToGlacier.Name = "chkArchiveToGlacier";
            this.chkArchiveToGlacier.UseVisualStyleBackColor = true;
            this.chkArchiveToGlacier.CheckedChanged += new System.EventHandler(this.chkArchiveToGlacier_CheckedChanged);
            // 
            // archiveToGlacierDayDate
            // 
            this.archiveToGlacierDayDate.SelectedDate = new System.DateTime(2012, 11, 7, 14, 47, 58, 442);
            this.archiveToGlacierDayDate.DayCount = 0;
            resources.ApplyResources(this.archiveToGlacierDayDate, "archiveToGlacierDayDate");
            this.archiveToGlacierDayDate.DaysSelected = true;
            this.archiveToGlacierDayDate.SetMaxDays(new decimal(new int[] { 10000000, 0, 0, 0 }));
            this.archiveToGlacierDayDate.SetMinDays(new decimal(new int[] { 0, 0, 0, 0 }));
            this.archiveToGlacierDayDate.Name = "archiveToGlacierDayDate";
            this.archiveToGlacierDayDate.AddValueChanged(new System.EventHandler(this.archiveToGlacierDayDate_Changed));
            // 
            // expirationDayDate
            // 
            this.expirationDayDate.SelectedDate = new System.DateTime(2012, 11, 7, 14, 47, 58, 442);
            this.expirationDayDate.DayCount = 30;
            resources.ApplyResources(this.expirationDayDate, "expirationDayDate");
            this.expirationDayDate.DaysSelected = true;
            this.expirationDayDate.SetMaxDays(new decimal(new int[] { 10000000, 0, 0, 0 }));
            this.expirationDayDate.SetMinDays(new decimal(new int[] { 0, 0, 0, 0 }));
            this.expirationDayDate.Name = "expirationDayDate";
            this.expirationDayDate.AddValueChanged(new System.EventHandler(this.expirationDayDate_Changed));
            // 
            // chkExpiration
            // 
            resources.ApplyResources(this.chkExpiration, "chkExpiration");
            this.chkExpiration.Name = "chkExpiration";
            this.chkExpiration.UseVisualStyleBackColor = true;
            this.chkExpiration.CheckedChanged += new System.EventHandler(this.chkExpiration_CheckedChanged);
            // 
            // lblVersioning
            // 
            resources.ApplyResources(this.lblVersioning, "lblVersioning");
            this.lblVersioning.Name = "lblVersioning";
            // 
            // chkArchiveToGlacierNoncurrentVersion
            // 
            resources.ApplyResources(this.chkArchiveToGlacierNoncurrentVersion, "chkArchiveToGlacierNoncurrentVersion");
            this.chkArchiveToGlacierNoncurrentVersion.Name = "chkArchiveToGlacierNoncurrentVersion";
            this.chkArchiveToGlacierNoncurrentVersion.UseVisualStyleBackColor = true;
            this.chkArchiveToGlacierNoncurrentVersion.CheckedChanged += new System.EventHandler(this.chkArchiveToGlacierNoncurrentVersion_CheckedChanged);
            // 
            // numArchiveToGlacierNoncurrentVersion
            // 
            resources.ApplyResources(this.numArchiveToGlacierNoncurrentVersion, "numArchiveToGlacierNoncurrentVersion");
            this.numArchiveToGlacierNoncurrentVersion.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.numArchiveToGlacierNoncurrentVersion.Name = "numArchiveToGlacierNoncurrentVersion";
            // 
            // lblArchiveToGlacierDays
            // 
            resources.ApplyResources(this.lblArchiveToGlacierDays, "lblArchiveToGlacierDays");
            this.lblArchiveToGlacierDays.Name = "lblArchiveToGlacierDays";
            // 
            // lblExpirationDays
            // 
            resources.ApplyResources(this.lblExpirationDays, "lblExpirationDays");
            this.lblExpirationDays.Name = "lblExpirationDays";
            // 
            // numExpirationNoncurrentVersion
            // 
            resources.ApplyResources(this.numExpirationNoncurrentVersion, "numExpirationNoncurrentVersion");
            this.numExpirationNoncurrentVersion.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.numExpirationNoncurrentVersion.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numExpirationNoncurrentVersion.Name = "numExpirationNoncurrentVersion";
            this.numExpirationNoncurrentVersion.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // chkExpirationNoncurrentVersion
            // 
            resources.ApplyResources(this.chkExpirationNoncurrentVersion, "chkExpirationNoncurrentVersion");
            this.chkExpirationNoncurrentVersion.Name = "chkExpirationNoncurrentVersion";
            this.chkExpirationNoncurrentVersion.UseVisualStyleBackColor = true;
            this.chkExpirationNoncurrentVersion.CheckedChanged += new System.EventHandler(this.chkExpirationNoncurrentVersion_CheckedChanged);
            // 
            // lineVersioning
            // 
            resources.ApplyResources(this.lineVersioning, "lineVersioning");
            this.lineVersioning.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lineVersioning.Name = "lineVersioning";
            // 
            // chkChangeToIA
            // 
            resources.ApplyResources(this.chkChangeToIA, "chkChangeToIA");
            this.chkChangeToIA.Name = "chkChangeToIA";
            this.chkChangeToIA.UseVisualStyleBackColor = true;
            this.chkChangeToIA.CheckedChanged += new System.EventHandler(this.chkChangeToIA_CheckedChanged);
            // 
            // changeToIADayDate
            // 
            this.changeToIADayDate.SelectedDate = new System.DateTime(2012, 11, 7, 14, 47, 58, 442);
            this.changeToIADayDate.DayCount = 30;
            this.changeToIADayDate.DaysSelected = true;
            resources.ApplyResources(this.changeToIADayDate, "changeToIADayDate");
            this.changeToIADayDate.SetMaxDays(new decimal(new int[] { 10000000, 0, 0, 0 }));
            this.changeToIADayDate.SetMinDays(new decimal(new int[] { 30, 0, 0, 0 }));
            this.changeToIADayDate.Name = "changeToIADayDate";
            this.changeToIADayDate.AddValueChanged(new System.EventHandler(this.changeToIADayDate_Changed));
            // 
            // chkChangeToIANoncurrentVersion
            // 
            resources.ApplyResources(this.chkChangeToIANoncurrentVersion, "chkChangeToIANoncurrentVersion");
            this.chkChangeToIANoncurrentVersion.Name = "chkChangeToIANoncurrentVersion";
            this.chkChangeToIANoncurrentVersion.UseVisualStyleBackColor = true;
            this.chkChangeToIANoncurrentVersion.CheckedChanged += new System.EventHandler(this.chkChangeToIANoncurrentVersion_CheckedChanged);
            // 
            // numChangeToIANoncurrentVersion
            // 
            resources.ApplyResources(this.numChangeToIANoncurrentVersion, "numChangeToIANoncurrentVersion");
            this.numChangeToIANoncurrentVersion.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.numChangeToIANoncurrentVersion.Name = "numChangeToIANoncurrentVersion";
            // 
            // lblChangeToIADays
            // 
            resources.ApplyResources(this.lblChangeToIADays, "lblChangeToIADays");
            this.lblChangeToIADays.Name = "lblChangeToIADays";
            // 
            // ObjectExpirationRule
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblChangeToIADays);
            this.Controls.Add(this.numChangeToIANoncurrentVersion);
            this.Controls.Add(this.chkChangeToIANoncurrentVersion);
            this.Controls.Add(this.changeToIADayDate);
            this.Controls.Add(this.chkChangeToIA);
            this.Controls.Add(this.lineVersioning);
            this.Controls.Add(this.lblExpirationDays);
            this.Controls.Add(this.numExpirationNoncurrentVersion);
            this.Controls.Add(this.chkExpirationNoncurrentVersion);
            this.Controls.Add(this.lblArchiveToGlacierDays);
            this.Controls.Add(this.numArchiveToGlacierNoncurrentVersion);
            this.Controls.Add(this.chkArchiveToGlacierNoncurrentVersion);
            this.Controls.Add(this.lblVersioning);
            this.Controls.Add(this.expirationDayDate);
            this.Controls.Add(this.chkExpiration);
            this.Controls.Add(this.archiveToGlacierDayDate);
            this.Controls.Add(this.chkArchiveToGlacier);
            this.Controls.Add(this.noteControl);
            this.Controls.Add(this.chkEnable);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.lblDescription);
            this.Name = "ObjectExpirationRule";
            this.Load += new System.EventHandler(this.ObjectExpirationRule_Load);
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.Controls.SetChildIndex(this.lblPath, 0);
            this.Controls.SetChildIndex(this.txtPath, 0);
            this.Controls.SetChildIndex(this.btnBrowse, 0);
            this.Controls.SetChildIndex(this.chkEnable, 0);
            this.Controls.SetChildIndex(this.noteControl, 0);
            this.Controls.SetChildIndex(this.chkArchiveToGlacier, 0);
            this.Controls.SetChildIndex(this.archiveToGlacierDayDate, 0);
            this.Controls.SetChildIndex(this.chkExpiration, 0);
            this.Controls.SetChildIndex(this.expirationDayDate, 0);
            this.Controls.SetChildIndex(this.lblVersioning, 0);
            this.Controls.SetChildIndex(this.chkArchiveToGlacierNoncurrentVersion, 0);
            this.Controls.SetChildIndex(this.numArchiveToGlacierNoncurrentVersion, 0);
            this.Controls.SetChildIndex(this.lblArchiveToGlacierDays, 0);
            this.Controls.SetChildIndex(this.chkExpirationNoncurrentVersion, 0);
            this.Controls.SetChildIndex(this.numExpirationNoncurrentVersion, 0);
            this.Controls.SetChildIndex(this.lblExpirationDays, 0);
            this.Controls.SetChildIndex(this.lineVersioning, 0);
            this.Controls.SetChildIndex(this.chkChangeToIA, 0);
            this.Controls.SetChildIndex(this.changeToIADayDate, 0);
            this.Controls.SetChildIndex(this.chkChangeToIANoncurrentVersion, 0);
            this.Controls.SetChildIndex(this.numChangeToIANoncurrentVersion, 0);
            this.Controls.SetChildIndex(this.lblChangeToIADays, 0);
            ((System.ComponentModel.ISupportInitialize)(this.numArchiveToGlacierNoncurrentVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numExpirationNoncurrentVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numChangeToIANoncurrentVersion)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
