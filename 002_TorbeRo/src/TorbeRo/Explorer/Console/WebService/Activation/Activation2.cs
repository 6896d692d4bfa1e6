namespace TorbeRo.Explorer.Console.WebService.Activation {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Activation2Soap", Namespace="http://www.vendor.example/payment")]
    public class Activation2 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CanActivateWithThisVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReleaseActivationKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetActivationKeyOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public Activation2() {
            this.Url = "http://www.vendor.example/payment/activation2.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }

            this.AllowAutoRedirect = true;
        }

        public new string Url {
            get {
                return base.Url;
            }
            set {
                if (((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public event CanActivateWithThisVersionCompletedEventHandler CanActivateWithThisVersionCompleted;

        public event ReleaseActivationKeyCompletedEventHandler ReleaseActivationKeyCompleted;

        public event GetActivationKeyCompletedEventHandler GetActivationKeyCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/payment/CanActivateWithThisVersion", RequestNamespace="http://www.vendor.example/payment", ResponseNamespace="http://www.vendor.example/payment", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CanActivateWithThisVersion(string code, out int errorCode, out string lastVersionAvailable, out System.DateTime dateMaintenanceTill, out int currentlyActivated, out int allowedActivation) {
            object[] results = this.Invoke("CanActivateWithThisVersion", new object[] {
                        code});
            errorCode = ((int)(results[1]));
            lastVersionAvailable = ((string)(results[2]));
            dateMaintenanceTill = ((System.DateTime)(results[3]));
            currentlyActivated = ((int)(results[4]));
            allowedActivation = ((int)(results[5]));
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginCanActivateWithThisVersion(string code, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CanActivateWithThisVersion", new object[] {
                        code}, callback, asyncState);
        }
        
        public bool EndCanActivateWithThisVersion(System.IAsyncResult asyncResult, out int errorCode, out string lastVersionAvailable, out System.DateTime dateMaintenanceTill, out int currentlyActivated, out int allowedActivation) {
            object[] results = this.EndInvoke(asyncResult);
            errorCode = ((int)(results[1]));
            lastVersionAvailable = ((string)(results[2]));
            dateMaintenanceTill = ((System.DateTime)(results[3]));
            currentlyActivated = ((int)(results[4]));
            allowedActivation = ((int)(results[5]));
            return ((bool)(results[0]));
        }
        
        public void CanActivateWithThisVersionAsync(string code) {
            this.CanActivateWithThisVersionAsync(code, null);
        }
        
        public void CanActivateWithThisVersionAsync(string code, object userState) {
            if ((this.CanActivateWithThisVersionOperationCompleted == null)) {
                this.CanActivateWithThisVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCanActivateWithThisVersionOperationCompleted);
            }
            this.InvokeAsync("CanActivateWithThisVersion", new object[] {
                        code}, this.CanActivateWithThisVersionOperationCompleted, userState);
        }
        
        private void OnCanActivateWithThisVersionOperationCompleted(object arg) {
            if ((this.CanActivateWithThisVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CanActivateWithThisVersionCompleted(this, new CanActivateWithThisVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/payment/ReleaseActivationKey", RequestNamespace="http://www.vendor.example/payment", ResponseNamespace="http://www.vendor.example/payment", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("errorCode")]
        public int ReleaseActivationKey(string code, string comment) {
            object[] results = this.Invoke("ReleaseActivationKey", new object[] {
                        code,
                        comment});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginReleaseActivationKey(string code, string comment, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReleaseActivationKey", new object[] {
                        code,
                        comment}, callback, asyncState);
        }
        
        public int EndReleaseActivationKey(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        public void ReleaseActivationKeyAsync(string code, string comment) {
            this.ReleaseActivationKeyAsync(code, comment, null);
        }
        
        public void ReleaseActivationKeyAsync(string code, string comment, object userState) {
            if ((this.ReleaseActivationKeyOperationCompleted == null)) {
                this.ReleaseActivationKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReleaseActivationKeyOperationCompleted);
            }
            this.InvokeAsync("ReleaseActivationKey", new object[] {
                        code,
                        comment}, this.ReleaseActivationKeyOperationCompleted, userState);
        }
        
        private void OnReleaseActivationKeyOperationCompleted(object arg) {
            if ((this.ReleaseActivationKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReleaseActivationKeyCompleted(this, new ReleaseActivationKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/payment/GetActivationKey", RequestNamespace="http://www.vendor.example/payment", ResponseNamespace="http://www.vendor.example/payment", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetActivationKey(string code, string info, out int errorCode, out string lastVersionAvailable, out System.DateTime dateMaintenanceTill, out int currentlyActivated, out int allowedActivation) {
            object[] results = this.Invoke("GetActivationKey", new object[] {
                        code,
                        info});
            errorCode = ((int)(results[1]));
            lastVersionAvailable = ((string)(results[2]));
            dateMaintenanceTill = ((System.DateTime)(results[3]));
            currentlyActivated = ((int)(results[4]));
            allowedActivation = ((int)(results[5]));
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetActivationKey(string code, string info, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetActivationKey", new object[] {
                        code,
                        info}, callback, asyncState);
        }
        
        public string EndGetActivationKey(System.IAsyncResult asyncResult, out int errorCode, out string lastVersionAvailable, out System.DateTime dateMaintenanceTill, out int currentlyActivated, out int allowedActivation) {
            object[] results = this.EndInvoke(asyncResult);
            errorCode = ((int)(results[1]));
            lastVersionAvailable = ((string)(results[2]));
            dateMaintenanceTill = ((System.DateTime)(results[3]));
            currentlyActivated = ((int)(results[4]));
            allowedActivation = ((int)(results[5]));
            return ((string)(results[0]));
        }
        
        public void GetActivationKeyAsync(string code, string info) {
            this.GetActivationKeyAsync(code, info, null);
        }
        
        public void GetActivationKeyAsync(string code, string info, object userState) {
            if ((this.GetActivationKeyOperationCompleted == null)) {
                this.GetActivationKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetActivationKeyOperationCompleted);
            }
            this.InvokeAsync("GetActivationKey", new object[] {
                        code,
                        info}, this.GetActivationKeyOperationCompleted, userState);
        }
        
        private void OnGetActivationKeyOperationCompleted(object arg) {
            if ((this.GetActivationKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetActivationKeyCompleted(this, new GetActivationKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
