namespace TorbeRo.Explorer.Console.WebService.Activation {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void GetTrialKeyCompletedEventHandler(object sender, GetTrialKeyCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void ReleaseLicenseCompletedEventHandler(object sender, ReleaseLicenseCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void GetTrialKey2CompletedEventHandler(object sender, GetTrialKey2CompletedEventArgs e);

    /// <summary>
    /// Client of the trial service: GetTrialKey reports the trial of a machine, GetTrialKey2 asks
    /// for a new one. The caller sets Url.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ActivationServiceSoap", Namespace="http://www.vendor.example/payment")]
    public class ActivationService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Returns 0 while the machine's trial runs (daysLeft days left), 1 once it has expired and
        /// 2 when none was issued.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/payment/GetTrialKey", RequestNamespace="http://www.vendor.example/payment", ResponseNamespace="http://www.vendor.example/payment", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetTrialKey(string email, string machineId, string productId, out int daysLeft, out string message) {
            object[] results = this.Invoke("GetTrialKey", new object[] {
                        email,
                        machineId,
                        productId});
            daysLeft = ((int)(results[1]));
            message = ((string)(results[2]));
            return ((int)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/payment/GetTrialKey2", RequestNamespace="http://www.vendor.example/payment", ResponseNamespace="http://www.vendor.example/payment", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetTrialKey2(string email, string name, bool subscribe, string machineId, string productId, string version, out string message, out System.DateTime expirationDate) {
            object[] results = this.Invoke("GetTrialKey2", new object[] {
                        email,
                        name,
                        subscribe,
                        machineId,
                        productId,
                        version});
            message = ((string)(results[1]));
            expirationDate = ((System.DateTime)(results[2]));
            return ((bool)(results[0]));
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetTrialKeyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal GetTrialKeyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetTrialKey2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal GetTrialKey2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ReleaseLicenseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal ReleaseLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
}
