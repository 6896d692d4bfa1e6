namespace TorbeRo.Explorer.Console.WebService {
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Client of the promo web service: the promo line to show (an HTML page) and its position in
    /// the service's list, or the line at a position. Calls are asynchronous; their completion
    /// events come on the calling thread. The address is the PromoServiceUrl setting.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PromoSoap", Namespace="http://www.vendor.example/promo")]
    public class Promo : SoapHttpClientProtocol {

        /// <summary>
        /// Read before the first client is made (see ProductInformation).
        /// </summary>
        private static readonly string ServiceUrl = ConfigurationManager.AppSettings["PromoServiceUrl"];

        public event GetPromoLineTextCompletedEventHandler GetPromoLineTextCompleted;

        public event GetPromoLineTextByPositionCompletedEventHandler GetPromoLineTextByPositionCompleted;

        public Promo() {
            if (ServiceUrl != null) {
                this.Url = ServiceUrl;
            }
        }

        public void GetPromoLineTextAsync() {
            this.InvokeAsync("GetPromoLineText", new object[0], arg => {
                var e = (InvokeCompletedEventArgs)arg;
                if (GetPromoLineTextCompleted != null)
                    GetPromoLineTextCompleted(this, new GetPromoLineTextCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }, null);
        }

        public void GetPromoLineTextByPositionAsync(int position) {
            this.InvokeAsync("GetPromoLineTextByPosition", new object[] { position }, arg => {
                var e = (InvokeCompletedEventArgs)arg;
                if (GetPromoLineTextByPositionCompleted != null)
                    GetPromoLineTextByPositionCompleted(this, new GetPromoLineTextByPositionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }, null);
        }

        [SoapDocumentMethodAttribute("http://www.vendor.example/promo/GetPromoLineText", RequestNamespace="http://www.vendor.example/promo", ResponseNamespace="http://www.vendor.example/promo", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string GetPromoLineText(out int pos) {
            object[] results = this.Invoke("GetPromoLineText", new object[0]);
            pos = (int)results[1];
            return (string)results[0];
        }

        [SoapDocumentMethodAttribute("http://www.vendor.example/promo/GetPromoLineTextByPosition", RequestNamespace="http://www.vendor.example/promo", ResponseNamespace="http://www.vendor.example/promo", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string GetPromoLineTextByPosition(int position, out int pos) {
            object[] results = this.Invoke("GetPromoLineTextByPosition", new object[] { position });
            pos = (int)results[1];
            return (string)results[0];
        }
    }

    /// <summary>
    /// A promo line (HTML) and its position in the service's list.
    /// </summary>
    public class GetPromoLineTextCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;

        public readonly int pos;

        internal GetPromoLineTextCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            this.results = results;
            if (results != null) {
                pos = (int)results[1];
            }
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }
    }

    public class GetPromoLineTextByPositionCompletedEventArgs : GetPromoLineTextCompletedEventArgs {
        internal GetPromoLineTextByPositionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// The promo lines as one XML document.
    /// </summary>
    public class GetPromoXMLCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetPromoXMLCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
        }
    }
}
