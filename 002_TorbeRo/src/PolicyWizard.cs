/*
 * Walks the user through building an IAM policy and then applies it to new or existing users or
 * groups, running the work on a background thread. The step handlers hand data forward: the
 * welcome step passes the account on, and the permission and bucket choices become a policy
 * document in the preview step. On entering the progress step, the choices become a list of named
 * operations. The first Next on the progress step starts a BackgroundWorker that runs those
 * operations in order and sets _completed; the next Next lets the wizard move on to the summary.
 * WizardClosing and WorkerDoWork share a ManualResetEvent that pauses the worker while the user is
 * asked whether to cancel.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Wizard.Base;
using TorbeRo.Explorer.Console.Wizard.Policy;
using TorbeRo.Explorer.Console.Properties;
using System.Text;
using Amazon.Runtime;
using TextData;

/// <summary>
/// Outline wizard which guides user through creating a policy. Steps are:
/// <list type="number" >
/// 			<item>
/// 			<description>Select account</description>
/// 			</item>
/// 			<item>
/// 			<description>Select user</description>
/// 			</item>
/// 			<item>
/// 			<description>Permissions</description>
/// 			</item>
/// 			<item>
/// 			<description>Buckets</description>
/// 			</item>
/// 			<item>
/// 			<description>Preview</description>
/// 			</item>
/// 			<item>
/// 			<description>Running</description>
/// 			</item>
/// 			<item>
/// 			<description>Results</description>
/// 			</item>
/// </list>
/// </summary>
public class PolicyWizard : JobDialogBase
{
    // steps
    /// <summary>
    /// select user step
    /// </summary>
    private SpecifyUser _selectUserStep;
    /// <summary>
    /// permissions step
    /// </summary>
    private SelectPermissions _selectPermissionsStep;
    /// <summary>
    /// select buckets step
    /// </summary>
    private SelectBuckets _selectBucketsStep;
    /// <summary>
    /// select policy preview step
    /// </summary>
    private PolicyPreview _selectPolicyStep;
    /// <summary>
    /// progress step
    /// </summary>
    private ProgressStep _progressStep;
    /// <summary>
    /// summary step
    /// </summary>
    private TorbeRo.Wizard.Summary _summaryStep;

    /// <summary>
    /// iam worker
    /// </summary>
    private IamService _iam;
    /// <summary>
    /// list of operation that will be executed
    /// </summary>
    private List<ProgressStep.ProgressOperation> _operations;
    /// <summary>
    /// background worker object
    /// </summary>
    private BackgroundWorker _worker;
    /// <summary>
    /// indicates that operation was finished
    /// </summary>
    private bool _completed = false;
    /// <summary>
    /// indicates that some operation was failed
    /// </summary>
    private bool _wasFailures = false;
    /// <summary>
    /// created or found users, by user index
    /// </summary>
    private List<IamUser> _userWrappers;

    /// <summary>
    /// policy name
    /// </summary>
    private string _policy;
    /// <summary>
    /// policy document text
    /// </summary>
    private string _policyDocument;
    /// <summary>
    /// indicates that a password was created for some user
    /// </summary>
    private bool _passwordsCreated;

    /// <summary>
    /// Copied from the permissions step on the UI thread before the worker starts, so WorkerDoWork
    /// reads this field instead of the step.
    /// </summary>
    private bool _rotateKey;
    /// <summary>
    /// Created signaled for each run; WizardClosing resets it to pause the worker between
    /// operations and sets it again to resume.
    /// </summary>
    private ManualResetEvent evt;
    /// <summary>
    /// Report text for the summary step, rebuilt at the start of each run and read once the run has
    /// completed.
    /// </summary>
    private StringBuilder _strbuilder;

    /// <summary>
    /// constructor
    /// </summary>
    public PolicyWizard()
    {
        Init();
    }

    /// <summary>
    /// initialize control
    /// </summary>
    private void Init()
    {
        // Closing is hooked so that closing while operations run asks for confirmation instead of
        // dropping the worker.
        Sheet.Text = Resources.strPolicyWizard;
        Sheet.Image = Resources.PolicyWizardLeftImage;
        Sheet.Closing += WizardClosing;

        // welcome step
        WelcomeStep = new WelcomeWithAccount();
        WelcomeStep.Title = Resources.strPolicyWizardWelcomeTitle;
        WelcomeStep.Description = Resources.strPolicyWizardWelcomeDescription;
        WelcomeStep.Validating += WelcomeStepValidating;
        // Steps are added in display order; the handlers below assume this sequence (account,
        // user, permissions, buckets, preview, progress, summary).
        Sheet.Steps.Add(WelcomeStep);

        _selectUserStep = new SpecifyUser();
        Sheet.Steps.Add(_selectUserStep);

        _selectPermissionsStep = new SelectPermissions();
        // Changing the permission type turns the bucket step on or off.
        _selectPermissionsStep.OnChanged += _selectPermissionsStep_OnChanged;
        Sheet.Steps.Add(_selectPermissionsStep);

        _selectBucketsStep = new SelectBuckets();
        Sheet.Steps.Add(_selectBucketsStep);

        _selectPolicyStep = new PolicyPreview();
        // Entering rebuilds the policy from the current choices each time the preview is shown;
        // Leaving re-enables the progress step.
        _selectPolicyStep.Entering += _selectPolicyStep_Entering;
        (_selectPolicyStep as WizardStep).Leaving += _selectPolicyStep_Leaving;
        Sheet.Steps.Add(_selectPolicyStep);

        _progressStep = new ProgressStep();
        _progressStep.Title = Resources.strPolicyWizardProgressTitle;
        // Validating both starts the operations and, once they are done, lets the wizard leave the
        // step; Entering only builds the operation list.
        _progressStep.Validating += _progressStep_Validating;
        _progressStep.Entering += ProgressStepEntering;
        Sheet.Steps.Add(_progressStep);

        _summaryStep = new TorbeRo.Wizard.Summary();
        _summaryStep.Title = Resources.strPolicyWizardSummaryTitle;
        _summaryStep.Description = string.Empty;
        _summaryStep.SummaryText = string.Empty;
        _summaryStep.ReportVisible = true;
        _summaryStep.Entering += SummaryStepEntering;
        Sheet.Steps.Add(_summaryStep);
    }

    /// <summary>
    /// build policy name
    /// </summary>
    private void CreatePolicyName()
    {
        // Name = prefix + suffix for the permission type + separator + current UTC time in the
        // StringTable date format. Severity.Custom and any other value not listed fall to the
        // read-only suffix.
        _policy = StringTable.PolicyNamePrefix();

        switch (_selectPermissionsStep.PermisssionType)
        {
            case (Severity.Debug):
                _policy += StringTable.FullControlOnS3NameSuffix();
                break;
            case (Severity.Info):
                _policy += StringTable.FullControlOnBucketNameSuffix();
                break;
            case (Severity.Error):
                _policy += StringTable.ReadWriteAccessNameSuffix();
                break;
            case (Severity.Fatal):
                _policy += StringTable.UserMBSNameSuffix();
                break;
            default:
                _policy += StringTable.ReadOnlyAccessNameSuffix();
                break;
        }

        // The UTC timestamp part is taken once per run, in _progressStep_Validating, before the
        // worker starts.
        _policy = _policy + StringTable.PolicyNameSeparator() + DateTime.UtcNow.ToString(StringTable.PolicyNameDateFormat());
    }

    /// <summary>
    /// pass selected account to next steps
    /// </summary>
    /// <param name="e"></param>
    private void WelcomeStepValidating(CancelEventArgs e)
    {
        // Both steps get the same session; SelectBuckets reloads its list only when the session
        // differs from the one it already holds.
        _selectUserStep.Account = ((WelcomeWithAccount)WelcomeStep).Account;
        _selectBucketsStep.Account = ((WelcomeWithAccount)WelcomeStep).Account;
    }

    void _selectPermissionsStep_OnChanged(object sender, EventArgs e)
    {
        // Custom permissions get no bucket resources in _selectPolicyStep_Entering, so the bucket
        // step is disabled for them.
        if (_selectPermissionsStep.PermisssionType == Severity.Custom)
        {
            _selectBucketsStep.StepEnabled = false;
            return;
        }

        _selectBucketsStep.StepEnabled = true;
    }

    void _selectPolicyStep_Entering(object sender, EventArgs e)
    {
        // The progress step is re-enabled here because _progressStep_Validating disables it after
        // a completed run.
        _progressStep.StepEnabled = true;
        _selectPolicyStep.Document = ((WelcomeWithAccount)WelcomeStep).Account;

        PolicyDocument document = new PolicyDocument();

        // Same mapping of permission type to template as CreatePolicyName; Custom falls to the
        // read-only template here as well.
        switch (_selectPermissionsStep.PermisssionType)
        {
            case (Severity.Debug):
                document = PolicyDocument.Parse(Resources.strPolicyFullControlOnS3);
                break;
            case (Severity.Info):
                document = PolicyDocument.Parse(Resources.strPolicyFullControlOnBucket);
                break;
            case (Severity.Error):
                document = PolicyDocument.Parse(Resources.strPolicyReadWriteAccess);
                break;
            case (Severity.Fatal):
                document = PolicyDocument.Parse(Resources.strPolicyUserMBS);
                break;
            default:
                document = PolicyDocument.Parse(Resources.strPolicyReadOnlyAccess);
                break;
        }

        // A Custom policy is shown as parsed; only the fixed templates get bucket resources and
        // the optional extra statement.
        if (_selectPermissionsStep.PermisssionType != Severity.Custom)
        {
            // The templates must hold at least two statements: the first receives per-object
            // resource paths and the second receives bucket resources.
            NodeTag objectsStatement = document.Statements[0];
            NodeTag bucketsStatement = document.Statements[1];

            if (objectsStatement.ResourceItems == null)
            {
                objectsStatement.ResourceItems = new List<string>();
            }

            if (bucketsStatement.ResourceItems == null)
            {
                bucketsStatement.ResourceItems = new List<string>();
            }

            // add selected buckets
            foreach (Bucket bucket in _selectBucketsStep.CheckedBuckets)
            {
                // One entry per checked bucket goes into each statement, so checking two buckets
                // adds two resources to each; checking none leaves the templates' own lists as
                // they were.
                objectsStatement.ResourceItems.Add(string.Format(Resources.strObjectsOnResourcePath, bucket.Name));
                bucketsStatement.ResourceItems.Add(string.Format(Resources.strResourceFormat, bucket.Name));
            }

            if (_selectPermissionsStep.CreateAccessKey)
            {
                // When access keys are requested, one more statement parsed from the resource JSON
                // is appended after the two bucket statements.
                NodeTag statement = NodeTag.Instantiate(new PolicyReader(new StringReader(Resources.strSpecialListObjectsActionJson)));
                document.Statements.Add(statement);
            }
        }

        // The setter also records the editor text as the baseline that PolicyPreview compares
        // against to detect edits.
        _selectPolicyStep.Policy = document;
    }

    void _selectPolicyStep_Leaving(object sender, EventArgs e)
    {
        _progressStep.StepEnabled = true;
    }

    /// <summary>
    /// build list of operations
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void ProgressStepEntering(object sender, EventArgs e)
    {
        // Flags are reset on every entry, for example after going Back from a run that had
        // failures, so a new run starts clean.
        _completed = false;
        _wasFailures = false;

        _progressStep.SetMessage(Resources.strClickNextToStartOperations);

        _operations = new List<ProgressStep.ProgressOperation>();

        // For new users, each user gets CREATE_USER_, an optional ADD_PERMISSIONS_KEY and
        // ADD_WRAPPER_, in that order. The key and policy operations carry the user's index, which
        // WorkerDoWork uses to look up _userWrappers.
        if (_selectUserStep.CreateUsers)
        {
            int index = 0;
            foreach (string user in _selectUserStep.Users)
            {
                ProgressStep.ProgressOperation operation = new ProgressStep.ProgressOperation();
                // The name prefix selects the branch in WorkerDoWork; the user name is appended
                // only to keep names distinct.
                operation.Name = "CREATE_USER_" + user;
                operation.Label.Text = string.Format(Resources.strCreateUserOperation, user);
                operation.Tag = user;
                this._operations.Add(operation);

                if (this._selectPermissionsStep.CreateAccessKey)
                {
                    ProgressStep.ProgressOperation keyOp = new ProgressStep.ProgressOperation();
                    keyOp.Name = "ADD_PERMISSIONS_KEY" + user;
                    keyOp.Label.Text = string.Format(Resources.strCreateAccessKeyForUser, user);
                    // An int Tag marks the new-user key operation. For users "a" and "b" the
                    // indexes are 0 and 1, matching the order in which CREATE_USER_ operations
                    // fill _userWrappers.
                    keyOp.Tag = index;
                    _operations.Add(keyOp);
                }

                ProgressStep.ProgressOperation wrapperOp = new ProgressStep.ProgressOperation();
                wrapperOp.Name = "ADD_WRAPPER_" + user;
                wrapperOp.Label.Text = string.Format(Resources.strApplyPolicyForUserOperation, user);
                wrapperOp.Tag = index;
                _operations.Add(wrapperOp);

                // Index advances once per user, whether or not a key operation was added, so it
                // stays aligned with _userWrappers.
                index++;
            }
        }
        else
        {
            // updating pre-existing user
            foreach (IamPrincipal wrapper in _selectUserStep.Wrappers)
            {
                // apply policy
                ProgressStep.ProgressOperation keyOp = new ProgressStep.ProgressOperation();
                // For existing principals the policy is applied first; key operations follow only
                // for IamUser entries, since groups get no key.
                keyOp.Name = "ADD_PERMISSIONS_WRAPPER" + wrapper.GetName();
                keyOp.Label.Text = string.Format(wrapper is IamUser ? Resources.strApplyPolicyForUserOperation : Resources.strApplyPolicyForGroupOperation, wrapper.GetName());
                keyOp.Tag = wrapper;
                _operations.Add(keyOp);

                if ((wrapper is IamUser) && this._selectPermissionsStep.CreateAccessKey)
                {
                    // With RotateKey set, ROTATE_KEY creates a login profile if none exists and
                    // otherwise replaces the password. ADD_PERMISSIONS_KEY_FOR skips users that
                    // already have one.
                    if (this._selectPermissionsStep.RotateKey)
                    {
                        // rotate key
                        ProgressStep.ProgressOperation op = new ProgressStep.ProgressOperation();
                        op.Name = "ROTATE_KEY" + wrapper.GetName();
                        op.Label.Text = string.Format(Resources.strRotateAccessKeyForUser, wrapper.GetName());
                        op.Tag = wrapper;
                        this._operations.Add(op);
                    }
                    else
                    {
                        // add new key
                        ProgressStep.ProgressOperation keyOp2 = new ProgressStep.ProgressOperation();
                        keyOp2.Name = "ADD_PERMISSIONS_KEY_FOR" + wrapper.GetName();
                        keyOp2.Label.Text = string.Format(Resources.strCreateAccessKeyForUser, wrapper.GetName());
                        // The Tag is the principal itself rather than an index, which keeps this
                        // operation out of the int-tagged key branch in WorkerDoWork.
                        keyOp2.Tag = wrapper;
                        this._operations.Add(keyOp2);
                    }
                }
            }
        }

        // The progress step is given the list to display; the worker later updates the same
        // operation objects in place.
        _progressStep.Operations = _operations;
    }

    /// <summary>
    /// perform operations if nessesary
    /// </summary>
    /// <param name="e"></param>
    private void _progressStep_Validating(CancelEventArgs e)
    {
        // if completed, allow to go on
        if (_completed)
        {
            // The extra user-info line is added only when some password was created and the first
            // user slot holds a user, not null after a failed creation.
            if (this._passwordsCreated && this._userWrappers.Count > 0 && this._userWrappers[0] != null)
            {
                this._strbuilder.AppendLine(string.Format(Resources.strApplyPolicyForUserPolicyCreated, this._iam.GetUserInfo(_userWrappers[0].GetName())));
            }

            this._summaryStep.Report = this._strbuilder.ToString();
            // Disabling the step after completion is undone by the preview step's Entering and
            // Leaving handlers.
            this._progressStep.StepEnabled = false;
            return;
        }

        // Navigation is cancelled so the wizard stays on the progress step while the worker runs;
        // WorkerRunWorkerCompleted later moves on or re-enables the buttons.
        e.Cancel = true;

        CloudSession owner = ((WelcomeWithAccount)WelcomeStep).Account;
        // A new IAM service and user list are created for every run, so a rerun after failures
        // starts from empty indexes.
        this._iam = IamService.Create(owner.GetCredentials(), (ClientConfig)owner.GetConfig());
        this._userWrappers = new List<IamUser>();

        this._passwordsCreated = false;
        this._rotateKey = _selectPermissionsStep.RotateKey;

        // The name, document text and rotate flag are captured on the UI thread before the worker
        // starts, and stay the same throughout the run.
        CreatePolicyName();
        this._policyDocument = this._selectPolicyStep.DocumentText;

        // start operations
        Sheet.ButtonBack.Enabled = false;
        Sheet.ButtonNext.Enabled = false;
        Sheet.ButtonCancel.Text = Resources.strCancel;
        this._progressStep.SetMessage(Resources.strExecutingOperations);

        // Created signaled so WaitOne in WorkerDoWork passes straight through until WizardClosing
        // resets it.
        this.evt = new ManualResetEvent(true);
        this._worker = new BackgroundWorker();
        this._worker.WorkerSupportsCancellation = true;
        this._worker.WorkerReportsProgress = true;
        this._worker.DoWork += WorkerDoWork;
        this._worker.ProgressChanged += WorkerProgressChanged;
        this._worker.RunWorkerCompleted += WorkerRunWorkerCompleted;
        // All handlers are attached to a new worker before it is started.
        this._worker.RunWorkerAsync();
    }

    /// <summary>
    /// event handler for summary step's Entering
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SummaryStepEntering(object sender, EventArgs e)
    {
        // Back stays disabled on the summary because the operations have already run.
        Sheet.ButtonBack.Enabled = false;
    }

    /// <summary>
    /// set op status to Failed
    /// </summary>
    /// <param name="ex"></param>
    /// <param name="op"></param>
    private void SetFailed(Exception ex, ProgressStep.ProgressOperation op)
    {
        // Records the exception on the operation and in the report, and sets _wasFailures so the
        // wizard stops on the progress step instead of advancing on its own.
        op.Error = ex;
        op.Status = ProgressStep.OperationStatus.Failed;
        this._wasFailures = true;
        this._strbuilder.AppendLine(ex.Message);
    }

    /// <summary>
    /// perform operations
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void WorkerDoWork(object sender, DoWorkEventArgs e)
    {
        // Created on the worker thread at the start of each run; the completed path of
        // _progressStep_Validating reads it only after the worker has finished.
        this._strbuilder = new StringBuilder();

        foreach (ProgressStep.ProgressOperation op in this._operations)
        {
            op.Status = ProgressStep.OperationStatus.Executing;

            // Blocks here while WizardClosing shows its confirmation dialog. An operation already
            // running is not interrupted; the pause takes effect before the next one.
            this.evt.WaitOne();

            // After a confirmed cancel, the current operation is marked failed and the loop stops;
            // later operations keep their earlier status.
            if (this._worker.CancellationPending)
            {
                op.Error = new Exception(Resources.strOperationWasCancelled);
                op.Status = ProgressStep.OperationStatus.Failed;

                this._worker.ReportProgress(0, op);
                this._wasFailures = true;
                e.Cancel = true;
                break;
            }

            // Progress is reported before and after each operation so the display shows Executing
            // first and then the final status.
            this._worker.ReportProgress(0, op);

            // Branches are chosen by name prefix, checked in this order; each operation runs at
            // most one branch.
            if (op.Name.StartsWith("CREATE_USER_"))
            {
                try
                {
                    this._userWrappers.Add(this._iam.CreateUser((string)op.Tag, StringTable.CachedString231()));
                    op.Status = ProgressStep.OperationStatus.Completed;
                    this._strbuilder.AppendLine(string.Format(Resources.strCreatedUser, op.Tag));
                }
                catch (Exception ex)
                {
                    // SetFailed runs before the exists check, so a user that already exists is
                    // still counted in _wasFailures and reported, even though its status becomes
                    // Skipped.
                    SetFailed(ex, op);

                    if (ex is TorbeRo.S3Client.IAM.IamException)
                    {
                        if (((TorbeRo.S3Client.IAM.IamException)ex).Code == TorbeRo.S3Client.IAM.ErrorCode.EntityAlreadyExists)
                        {
                            // The existing user is fetched so the later key and policy operations
                            // for this index still have a target.
                            this._userWrappers.Add(this._iam.GetUser((string)op.Tag));
                            op.Status = ProgressStep.OperationStatus.Skipped;
                        }
                    }

                    // keep user indexes in step with the user list
                    if (op.Status == ProgressStep.OperationStatus.Failed)
                    {
                        // Exactly one entry is added per CREATE_USER_ operation, as a user or
                        // null, so index N always refers to the N-th user.
                        this._userWrappers.Add(null);
                    }
                }
            }
            else if (op.Name.StartsWith("ADD_PERMISSIONS_KEY") && op.Tag is int)
            {
                // The int Tag check matters because "ADD_PERMISSIONS_KEY_FOR..." also starts with
                // "ADD_PERMISSIONS_KEY"; the existing-user form carries an IamUser Tag and falls
                // through to its own branch.
                try
                {
                    // A null slot means creation failed, so the operation fails without calling
                    // the service.
                    IamUser wrapper = this._userWrappers[(int)op.Tag];

                    if (wrapper == null)
                    {
                        op.Error = new Exception(Resources.strCannotFoundEntityToWorkWith);
                        op.Status = ProgressStep.OperationStatus.Failed;
                        this._wasFailures = true;
                    }
                    else if (wrapper.GetLoginProfile() == null)
                    {
                        // A user without a login profile gets one with a generated password, and
                        // _passwordsCreated is set for the summary.
                        string pwd = PasswordGenerator.Generate();
                        wrapper.CreateLoginProfile(pwd);
                        op.Status = ProgressStep.OperationStatus.Completed;
                        this._strbuilder.AppendLine(string.Format(Resources.strAddedPermissionsKeyToUser, wrapper.GetName(), pwd));
                        this._passwordsCreated = true;
                    }
                    else if (this._rotateKey)
                    {
                        // The rotate flag only matters when a profile already exists; the password
                        // is then replaced.
                        string pwdRotate = PasswordGenerator.Generate();
                        wrapper.GetLoginProfile().UpdatePassword(pwdRotate);
                        op.Status = ProgressStep.OperationStatus.Completed;
                        this._strbuilder.AppendLine(string.Format(Resources.strAddedAndRotatedPermissionsKeyToUser, wrapper.GetName(), pwdRotate));
                        _passwordsCreated = true;
                    }
                    else
                    {
                        // An existing profile without rotation is Skipped but still sets
                        // _wasFailures, which keeps the wizard from advancing on its own.
                        op.Error = new Exception(string.Format(Resources.strCredentialsExistForUser, wrapper.GetName()));
                        op.Status = ProgressStep.OperationStatus.Skipped;
                        this._wasFailures = true;
                        this._strbuilder.AppendLine(op.Error.Message);
                    }
                }
                catch (Exception ex)
                {
                    SetFailed(ex, op);
                }
            }
            else if (op.Name.StartsWith("ADD_WRAPPER_"))
            {
                try
                {
                    // The policy is attached through the user from the same index slot; a null
                    // slot fails just as in the key branch.
                    IamUser wrapper = this._userWrappers[(int)op.Tag];

                    if (wrapper == null)
                    {
                        op.Error = new Exception(Resources.strCannotFoundEntityToWorkWith);
                        op.Status = ProgressStep.OperationStatus.Failed;
                        this._wasFailures = true;
                    }
                    else
                    {
                        // Uses the name and document text captured before the run, so every
                        // principal gets the same policy.
                        wrapper.AddPolicy(this._policy, this._policyDocument);

                        op.Status = ProgressStep.OperationStatus.Completed;
                        this._strbuilder.AppendLine(string.Format(Resources.strAddedPolicyForUser, wrapper.GetName()));
                    }
                }
                catch (Exception ex)
                {
                    SetFailed(ex, op);
                }

            }
            else if (op.Name.StartsWith("ADD_PERMISSIONS_KEY_FOR"))
            {
                try
                {
                    // Existing-user branch: the Tag is the user object taken from the user step.
                    IamUser wrapper = (IamUser)op.Tag;

                    // An existing profile is left alone here; replacing it is handled by
                    // ROTATE_KEY.
                    if (wrapper.GetLoginProfile() != null)
                    {
                        op.Error = new Exception(string.Format(Resources.strCredentialsExistForUser, wrapper.GetName()));
                        op.Status = ProgressStep.OperationStatus.Skipped;
                        this._wasFailures = true;
                        this._strbuilder.AppendLine(op.Error.Message);
                    }
                    else
                    {
                        string pwd = PasswordGenerator.Generate();
                        wrapper.CreateLoginProfile(pwd);
                        op.Status = ProgressStep.OperationStatus.Completed;
                        this._strbuilder.AppendLine(string.Format(Resources.strAddedPermissionsKeyToUser, wrapper.GetName(), pwd));
                        this._passwordsCreated = true;
                    }
                }
                catch (Exception ex)
                {
                    SetFailed(ex, op);
                }
            }
            else if (op.Name.StartsWith("ROTATE_KEY"))
            {
                try
                {
                    IamUser wrapper = (IamUser)op.Tag;

                    // Rotation falls back to creating a profile when the user has none, so both
                    // cases end Completed.
                    if (wrapper.GetLoginProfile() == null)
                    {
                        string pwd = PasswordGenerator.Generate();
                        wrapper.CreateLoginProfile(pwd);
                        op.Status = ProgressStep.OperationStatus.Completed;
                        this._strbuilder.AppendLine(string.Format(Resources.strAddedPermissionsKeyToUser, wrapper.GetName(), pwd));
                        this._passwordsCreated = true;
                    }
                    else
                    {
                        string pwdRotate = PasswordGenerator.Generate();
                        wrapper.GetLoginProfile().UpdatePassword(pwdRotate);
                        op.Status = ProgressStep.OperationStatus.Completed;
                        this._strbuilder.AppendLine(string.Format(Resources.strAddedAndRotatedPermissionsKeyToUser, wrapper.GetName(), pwdRotate));
                        this._passwordsCreated = true;
                    }
                }
                catch (Exception ex)
                {
                    SetFailed(ex, op);
                }
            }
            else if (op.Name.StartsWith("ADD_PERMISSIONS_WRAPPER"))
            {
                try
                {
                    ((IamPrincipal)op.Tag).AddPolicy(this._policy, this._policyDocument);
                    // A group or user that gets the policy is reported with the matching message,
                    // chosen by the runtime type of the Tag.
                    op.Status = ProgressStep.OperationStatus.Completed;
                    this._strbuilder.AppendLine(string.Format((op.Tag is IamUser) ? Resources.strAddedPolicyForUser : Resources.strAddedPolicyForGroup, ((IamPrincipal)op.Tag).GetName()));
                }
                catch (Exception ex)
                {
                    SetFailed(ex, op);
                }
            }

            // This final report applies the status set by whichever branch ran, including Failed
            // from SetFailed.
            this._worker.ReportProgress(0, op);
        }
    }

    /// <summary>
    /// set error if completed with some errors or go on
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // Set before MoveNext, so the next validation of the progress step takes the completed
        // path and does not start the operations again.
        this._completed = true;
        Sheet.ButtonCancel.Text = Resources.strClose2;
        // With any failure or skip, the user stays on the progress step and navigates manually;
        // otherwise the wizard advances on its own.
        if (this._wasFailures)
        {
            // Completed with some errors
            Sheet.ButtonBack.Enabled = true;
            Sheet.ButtonNext.Enabled = true;
            this._progressStep.SetMessage(Resources.strSomeOperationsCompletedWithErrors);
            return;
        }

        // no errors, go on automatically
        Sheet.MoveNext();
    }

    /// <summary>
    /// update progress status
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void WorkerProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        ((ProgressStep.ProgressOperation)e.UserState).Update();
    }

    /// <summary>
    /// ask confirmation to stop operations
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void WizardClosing(object sender, CancelEventArgs e)
    {
        // No worker means the operations never started, so closing proceeds without asking.
        if (_worker == null)
        {
            return;
        }

        // Once the work is finished, or the worker is not busy, closing is not held up.
        if (!_worker.IsBusy || _completed)
        {
            // work completed
            return;
        }
        // Pauses the worker at its next WaitOne while the dialog is open, so no further operation
        // starts during the question.
        evt.Reset();
        // work continues. ask user to confirm cancel
        if (MessageBox.Show(Sheet, Resources.strCancelOperations, Sheet.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
        {
            // If the user declines, the close is blocked and the worker resumes.
            e.Cancel = true;
            evt.Set();
            return;
        }
        // CancelAsync comes before Set, so the resumed worker sees CancellationPending at its
        // check and stops.
        _worker.CancelAsync();
        evt.Set();
        // The close is blocked even after a confirmed cancel; the dialog stays open until the
        // worker reports completion.
        e.Cancel = true;
    }
}
