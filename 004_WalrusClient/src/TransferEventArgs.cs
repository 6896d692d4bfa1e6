using System;
using System.Collections.Generic;
using TorbeRo.Base.Collections;

public class TransferEventArgs: EventArgs
{
    private string name;
    private long offset;
    private long length;

    public TransferEventArgs(string fileName, long offset, long length)
    {
        SetName(fileName);
        SetOffset(offset);
        SetLength(length);
    }

    public string GetName()
    {
        return name;
    }

    private void SetName(string value)
    {
        name = value;
    }

    public long GetOffset()
    {
        return offset;
    }

    private void SetOffset(long value)
    {
        offset = value;
    }

    public long GetLength()
    {
        return length;
    }

    private void SetLength(long value)
    {
        length = value;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="SGSoap", Namespace="http://storage-service.example/service")]
[System.Reflection.Obfuscation]
public class StorageSoapClient : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback GetUserBucketsOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetSignedUrlOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetResourceStringOperationCompleted;

    public StorageSoapClient() {
        this.Url = "http://www.storage-service.example/service/sg.asmx";
    }
    
    public StorageSoapClient(string url) {
        this.Url = url;
    }
    
    public event ItemEventHandler GetUserBucketsCompleted;
    public event ItemErrorHandler GetSignedUrlCompleted;
    public event ItemProgressHandler GetResourceStringCompleted;

    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://storage-service.example/service/GetUserBuckets", RequestNamespace="http://storage-service.example/service", ResponseNamespace="http://storage-service.example/service", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public BucketInfo[] GetUserBuckets(string email, string password, string accountID) {
        object[] results = this.Invoke("GetUserBuckets", new object[] {
                    email,
                    password,
                    accountID});
        return ((BucketInfo[])(results[0]));
    }
    
    public System.IAsyncResult BeginGetUserBuckets(string email, string password, string accountID, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetUserBuckets", new object[] {
                    email,
                    password,
                    accountID}, callback, asyncState);
    }
    
    public BucketInfo[] EndGetUserBuckets(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((BucketInfo[])(results[0]));
    }
    
    public void GetUserBucketsAsync(string email, string password, string accountID) {
        this.GetUserBucketsAsync(email, password, accountID, null);
    }
    
    public void GetUserBucketsAsync(string email, string password, string accountID, object userState) {
        if ((this.GetUserBucketsOperationCompleted == null)) {
            this.GetUserBucketsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserBucketsOperationCompleted);
        }
        this.InvokeAsync("GetUserBuckets", new object[] {
                    email,
                    password,
                    accountID}, this.GetUserBucketsOperationCompleted, userState);
    }
    
    private void OnGetUserBucketsOperationCompleted(object arg) {
        if ((this.GetUserBucketsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetUserBucketsCompleted(this, new GetUserBucketsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://storage-service.example/service/GetSignedUrl", RequestNamespace="http://storage-service.example/service", ResponseNamespace="http://storage-service.example/service", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetSignedUrl(string accountID, string email, string password, string bucketName, string key, int minutes) {
        object[] results = this.Invoke("GetSignedUrl", new object[] {
                    accountID,
                    email,
                    password,
                    bucketName,
                    key,
                    minutes});
        return ((string)(results[0]));
    }
    
    public System.IAsyncResult BeginGetSignedUrl(string accountID, string email, string password, string bucketName, string key, int minutes, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetSignedUrl", new object[] {
                    accountID,
                    email,
                    password,
                    bucketName,
                    key,
                    minutes}, callback, asyncState);
    }
    
    public string EndGetSignedUrl(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    public void GetSignedUrlAsync(string accountID, string email, string password, string bucketName, string key, int minutes) {
        this.GetSignedUrlAsync(accountID, email, password, bucketName, key, minutes, null);
    }
    
    public void GetSignedUrlAsync(string accountID, string email, string password, string bucketName, string key, int minutes, object userState) {
        if ((this.GetSignedUrlOperationCompleted == null)) {
            this.GetSignedUrlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSignedUrlOperationCompleted);
        }
        this.InvokeAsync("GetSignedUrl", new object[] {
                    accountID,
                    email,
                    password,
                    bucketName,
                    key,
                    minutes}, this.GetSignedUrlOperationCompleted, userState);
    }
    
    private void OnGetSignedUrlOperationCompleted(object arg) {
        if ((this.GetSignedUrlCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetSignedUrlCompleted(this, new GetSignedUrlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://storage-service.example/service/GetResourceString", RequestNamespace="http://storage-service.example/service", ResponseNamespace="http://storage-service.example/service", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetResourceString(string accountID, string email, string password, string canonicalString, string queryString, out string accessKey) {
        object[] results = this.Invoke("GetResourceString", new object[] {
                    accountID,
                    email,
                    password,
                    canonicalString,
                    queryString});
        accessKey = ((string)(results[1]));
        return ((string)(results[0]));
    }
    
    public System.IAsyncResult BeginGetResourceString(string accountID, string email, string password, string canonicalString, string queryString, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetResourceString", new object[] {
                    accountID,
                    email,
                    password,
                    canonicalString,
                    queryString}, callback, asyncState);
    }
    
    public string EndGetResourceString(System.IAsyncResult asyncResult, out string accessKey) {
        object[] results = this.EndInvoke(asyncResult);
        accessKey = ((string)(results[1]));
        return ((string)(results[0]));
    }
    
    public void GetResourceStringAsync(string accountID, string email, string password, string canonicalString, string queryString) {
        this.GetResourceStringAsync(accountID, email, password, canonicalString, queryString, null);
    }
    
    public void GetResourceStringAsync(string accountID, string email, string password, string canonicalString, string queryString, object userState) {
        if ((this.GetResourceStringOperationCompleted == null)) {
            this.GetResourceStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetResourceStringOperationCompleted);
        }
        this.InvokeAsync("GetResourceString", new object[] {
                    accountID,
                    email,
                    password,
                    canonicalString,
                    queryString}, this.GetResourceStringOperationCompleted, userState);
    }
    
    private void OnGetResourceStringOperationCompleted(object arg) {
        if ((this.GetResourceStringCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetResourceStringCompleted(this, new GetResourceStringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://storage-service.example/service")]
public class BucketInfo {
    
    private string name;
    
    private int index;
    
    private string owner;

    public string GetName() {
        return this.name;
    }

    public void SetName(string value) {
        this.name = value;
    }
    
    public int GetIndex() {
        return this.index;
    }

    public void SetIndex(int value) {
        this.index = value;
    }
    
    public string GetOwner() {
        return this.owner;
    }

    public void SetOwner(string value) {
        this.owner = value;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class GetUserBucketsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal GetUserBucketsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }

    public BucketInfo[] GetBuckets() {
        this.RaiseExceptionIfNecessary();
        return ((BucketInfo[])(this.results[0]));
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class GetSignedUrlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal GetSignedUrlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    public string GetUrl() {
        this.RaiseExceptionIfNecessary();
        return ((string)(this.results[0]));
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class GetResourceStringCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal GetResourceStringCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    public string GetResourceValue() {
        this.RaiseExceptionIfNecessary();
        return ((string)(this.results[0]));
    }
    
    public string GetAccessKey() {
        this.RaiseExceptionIfNecessary();
        return ((string)(this.results[1]));
    }
}

public class FolderAcl : TorbeRo.Client.Security.CloudClientACL
{
    AclTree acl;
    TorbeRo.Client.Options.Settings settings;
    string folderPath;
    string fileName;

    public FolderAcl(TorbeRo.Client.Options.Settings s, string path, string file)
        : this(s, path, file, false)
    { }

    public override object GetOwner()
    {
        return acl.GetOwner();
    }

    public FolderAcl(TorbeRo.Client.Options.Settings s, string path, string file, bool isBackupACL)
    {
        this.settings = s;
        this.folderPath = path;
        this.fileName = file;
        this.m_internalList = new Dictionary<string, TorbeRo.Client.Security.CloudClientACE>();

        ChunkStore client = RequestFactory.CreateClientWithOptions(s, isBackupACL);
        AclTree tree = null;
        if (string.IsNullOrEmpty(file))
        {
            tree = client.GetBucketACL(path);
        }
        else
        {
            tree = client.GetObjectACL(path, file, null);
        }
        acl = tree;

        bool isFullControl = false, canWrite = false, canRead = false, canWriteAcp = false, canReadAcp = false;
        ReadOnlyList<string> rights = null;
        TorbeRo.Base.Data.ACLPrincipal ownerPrincipal = tree.GetOwner();
        TorbeRo.Base.Data.ACLPrincipal principal = new TorbeRo.Base.Data.ACLPrincipal(ownerPrincipal.ID, string.Format(Resources2.StringTable.GetString321(), ownerPrincipal.Name), ownerPrincipal.IsGroup, default(TorbeRo.Base.Data.PrincipalType));
        List<TorbeRo.Base.Data.ACLPrincipal> prncplList = new List<TorbeRo.Base.Data.ACLPrincipal>();
        prncplList.Add(principal);
        prncplList.Add(StorageConstants.AclPrincipals.AuthenticatedUsers);
        prncplList.Add(StorageConstants.AclPrincipals.AllUsers);
        prncplList.Add(StorageConstants.AclPrincipals.LogDelivery);

        prncplList.ForEach(new Action<TorbeRo.Base.Data.ACLPrincipal>(delegate(TorbeRo.Base.Data.ACLPrincipal principal0)
        {
            rights = tree.GetGrants(principal0);
            isFullControl = rights.Contains(Resources2.StringTable.GetString126());
            canWrite = rights.Contains(Resources2.StringTable.GetString5()) || isFullControl;
            canRead = rights.Contains(Resources2.StringTable.GetString4()) || isFullControl;
            canWriteAcp = rights.Contains(Resources2.StringTable.GetString125()) || isFullControl;
            canReadAcp = rights.Contains(Resources2.StringTable.GetString124()) || isFullControl;
            AddEntry(principal0, isFullControl, canWrite, canRead, canWriteAcp, canReadAcp);
        }));

        //Others
        foreach (TorbeRo.Base.Data.ACLPrincipal pr in tree.GetGrantees())
        {
            if (pr.ID == ownerPrincipal.ID || pr.ID == StorageConstants.AclPrincipals.AuthenticatedUsers.ID || pr.ID == StorageConstants.AclPrincipals.AllUsers.ID || pr.ID == StorageConstants.AclPrincipals.LogDelivery.ID)
                continue;

            rights = tree.GetGrants(pr);
            isFullControl = rights.Contains(Resources2.StringTable.GetString126());
            canWrite = rights.Contains(Resources2.StringTable.GetString5()) || isFullControl;
            canRead = rights.Contains(Resources2.StringTable.GetString4()) || isFullControl;
            canWriteAcp = rights.Contains(Resources2.StringTable.GetString125()) || isFullControl;
            canReadAcp = rights.Contains(Resources2.StringTable.GetString124()) || isFullControl;
            AddEntry(pr, isFullControl, canWrite, canRead, canWriteAcp, canReadAcp);
        }
    }

    private TorbeRo.Client.Security.CloudClientACE AddEntry(TorbeRo.Base.Data.ACLPrincipal prncpl, bool full, bool write, bool read, bool writeAcp, bool readAcp)
    {
        TorbeRo.Client.Security.CloudClientACE cloudClientACE = new TorbeRo.Client.Security.CloudClientACE(prncpl);
        cloudClientACE.FullControl = full;
        cloudClientACE.Write = write;
        cloudClientACE.Read = read;
        cloudClientACE.WriteACP = writeAcp;
        cloudClientACE.ReadACP = readAcp;
        m_internalList.Add(prncpl.Name, cloudClientACE);
        return cloudClientACE;
    }

    public override TorbeRo.Client.Security.CloudClientACE AddPrincipal(string principalName, bool full, bool write, bool read, bool writeAcp, bool readAcp)
    {
        if (!Exists(principalName))
        {
            TorbeRo.Base.Data.ACLPrincipal abc = ACLUtils.AssumeACLPrincipal(principalName, false);
            acl.AddGrant(new TorbeRo.Base.Data.ACLPrincipal(null, principalName, false), Resources2.StringTable.GetString4());
            return AddEntry(abc, full, write, read, writeAcp, readAcp);
        }
        return null;
    }

    public override TorbeRo.Client.Security.CloudClientACE AddPrincipal(TorbeRo.Base.Data.ACLPrincipal cloudPrincipal, bool full, bool write, bool read, bool writeAcp, bool readAcp)
    {
        if (read || full)
        {
            acl.AddGrant(cloudPrincipal, Resources2.StringTable.GetString4());
        }
        if (write || full)
        {
            acl.AddGrant(cloudPrincipal, Resources2.StringTable.GetString5());
        }
        if (readAcp || full)
        {
            acl.AddGrant(cloudPrincipal, Resources2.StringTable.GetString124());
        }
        if (writeAcp || full)
        {
            acl.AddGrant(cloudPrincipal, Resources2.StringTable.GetString125());
        }
        if (full)
        {
            acl.AddGrant(cloudPrincipal, Resources2.StringTable.GetString126());
        }
        return AddEntry(cloudPrincipal, full, write, read, writeAcp, readAcp);
    }

    public override void RemovePrincipal(string principalName)
    {
        if (Exists(principalName))
        {
            TorbeRo.Base.Data.ACLPrincipal principal = m_internalList[principalName].Principal;
            m_internalList.Remove(principalName);
            string[] array = new string[]
			{
				Resources2.StringTable.GetString126(),
				Resources2.StringTable.GetString5(),
				Resources2.StringTable.GetString4(),
				Resources2.StringTable.GetString125(),
				Resources2.StringTable.GetString124()
			};
            string[] array2 = array;
            for (int i = 0; i < array2.Length; i++)
            {
                acl.RemoveGrant(principal, array2[i]);
            }
        }
    }

    public override void SubstituteOwner()
    {
        TorbeRo.Client.Options.WalrusSettings ws = (TorbeRo.Client.Options.WalrusSettings)settings;
        if (string.IsNullOrEmpty(ws.UserID))
        {
            ChunkStore walrusClient = RequestFactory.CreateClient(this.settings);
            AclTree _acl = walrusClient.GetObjectACL(this.folderPath, this.fileName, null);
            ws.UserID = _acl.GetOwner().ID;
        }
        if (!string.IsNullOrEmpty(ws.UserID))
        {
            acl.SetOwner(ws.UserID);
        }
    }

    public override void Save()
    {
        ChunkStore ac = RequestFactory.CreateClient(this.settings);
        TorbeRo.Base.Data.ACLPrincipal aclOwner;
        TorbeRo.Base.Data.ACLPrincipal bucketOwner;
        foreach (TorbeRo.Base.Data.ACLPrincipal current in acl.GetGrantees())
        {
            foreach (string current2 in acl.GetGrants(current))
            {
                acl.RemoveGrant(current, current2);
            }
        }

        foreach (TorbeRo.Client.Security.CloudClientACE current3 in this.m_internalList.Values)
        {
            string[] permissions = current3.Permissions;
            for (int i = 0; i < permissions.Length; i++)
            {
                string permission = permissions[i];
                acl.AddGrant(current3.Principal, permission);
            }
        }

        AclTree walrusACL = ac.GetBucketACL(this.folderPath);
        aclOwner = this.GetOwnerPrincipal();
        bucketOwner = walrusACL.GetOwner();
        if (aclOwner.ID != bucketOwner.ID)
        {
            string[] permissions2 = new string[]
			{
				Resources2.StringTable.GetString126(),
				Resources2.StringTable.GetString5(),
				Resources2.StringTable.GetString4(),
				Resources2.StringTable.GetString125(),
				Resources2.StringTable.GetString124()
			};
            string[] array2 = permissions2;
            for (int j = 0; j < array2.Length; j++)
            {
                string permission2 = array2[j];
                try
                {
                    acl.AddGrant(walrusACL.GetOwner(), permission2);
                }
                catch (Exception)
                {
                }
            }
        }
        if (string.IsNullOrEmpty(this.fileName))
        {
            ac.SetBucketACL(this.folderPath, this.acl);
            return;
        }
        ac.SetObjectACL(this.folderPath, this.fileName, null, this.acl);
    }
    
    internal TorbeRo.Base.Data.ACLPrincipal GetOwnerPrincipal()
    {
        return this.acl.GetOwner();
    }


    public override TorbeRo.Client.Security.CloudClientACE Find(string principalName)
    {
        TorbeRo.Client.Security.CloudClientACE result = null;
        if (m_internalList.ContainsKey(principalName))
        {
            result = m_internalList[principalName];
        }
        return result;
    }

    public override void Add(TorbeRo.Client.Security.CloudClientACE ace)
    {
        m_internalList.Add(ace.Principal.Name, ace);
    }

    public override void Clear()
    {
        m_internalList.Clear();

        acl = new AclTree(this.acl.IsOwner(), this.acl.GetOwner(), new Converter<string, string>(ChunkStore.GetPermissionName));
        for (int i = acl.GetGrantees().Count - 1; i >= 0; i--)
        {
            ReadOnlyList<string> x = acl.GetGrants(this.acl.GetGrantees()[i]);
        }
    }

    public override IEnumerator<TorbeRo.Client.Security.CloudClientACE> GetEnumerator()
    {
        return this.m_internalList.Values.GetEnumerator();
    }
}

public class SharedToMeFolder : FolderBrowserBase
{
    public SharedToMeFolder(TorbeRo.Client.Options.Settings s) { settings = s; }
    protected override DirectoryEntry GetRootFolder()
    {
        return new WalrusFolder(this.settings);
    }

    public bool TryAddSharedFolder(string bucket, bool isPublic, out Exception exception)
    {
        exception = null;

        if (((TorbeRo.Client.Options.WalrusSettings)this.settings).SharedToMe.Contains(bucket))
        {
            exception = new Exception(string.Format(TorbeRo.WalrusClient.Properties.Resources.strAlreadyAdded, bucket));
            return false;
        }

        foreach (DirectoryEntry mqc in GetRootFolder().GetSubfolders())
        {
            if (((FileSystemEntry)mqc).DisplayName.Equals(bucket, StringComparison.CurrentCultureIgnoreCase))
            {
                exception = new Exception(String.Format(TorbeRo.WalrusClient.Properties.Resources.strYouAreOwner));
                return false;
            }
        }
        ChunkStore sgclient = RequestFactory.CreateClientWithOptions(this.settings, isPublic);
        try
        {
            return sgclient.BucketExists(bucket);
        }
        catch (Exception exception_)
        {
            exception = exception_;
        }
        return false;
    }

    public DirectoryEntry CreateSharedFolder(string bucket)
    {
        DirectoryEntry fsFolderInfo = new WalrusFolder(this.settings, bucket, null);
        ((FileSystemEntry)fsFolderInfo).Parent = GetRootFolder();
        return fsFolderInfo;
    }

    public override ChunkTarget GetFileByPath(string path, bool isPublic)
    {
        int lastSlashIndex = path.LastIndexOf('/');
        if (!(lastSlashIndex > 0))
        {
            throw new ArgumentException(Resources2.StringTable.GetString322());
        }
        string dirPath = path.Substring(0, lastSlashIndex);
        WalrusFolder fsDirInfo = (WalrusFolder)GetFolderByPath(dirPath, isPublic);
        return fsDirInfo.CreateFileInfo(path.Substring(path.LastIndexOf('/')).TrimStart('/'));
    }
}
