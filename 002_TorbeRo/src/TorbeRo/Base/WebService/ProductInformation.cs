namespace TorbeRo.Base.WebService {
    using System.Configuration;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Client of the product-information web service: GetProductInformation2 gives the newest
    /// version of a product, what it brings and whether users are to be told. The address is the
    /// ProductInformationServiceUrl setting.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ProductInformationSoap", Namespace="http://www.vendor.example/products")]
    public class ProductInformation : SoapHttpClientProtocol {

        /// <summary>
        /// Read before the first client is made: in an application domain of its own, Mono's web
        /// services configuration hides the application's settings once a client exists.
        /// </summary>
        private static readonly string ServiceUrl = ConfigurationManager.AppSettings["ProductInformationServiceUrl"];

        public ProductInformation() {
            if (ServiceUrl != null) {
                this.Url = ServiceUrl;
            }
        }

        [SoapDocumentMethodAttribute("http://www.vendor.example/products/GetProductInformation2", RequestNamespace="http://www.vendor.example/products", ResponseNamespace="http://www.vendor.example/products", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public ProductInformationResult GetProductInformation2(string productId, string productAlias, string version, string email, string name, string edition, string platform) {
            object[] results = this.Invoke("GetProductInformation2", new object[] {
                        productId,
                        productAlias,
                        version,
                        email,
                        name,
                        edition,
                        platform});
            return ((ProductInformationResult)(results[0]));
        }
    }

    /// <summary>
    /// The newest version, its release notes, and whether users are to be told of it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/products")]
    public class ProductInformationResult {
        public string Version { get; set; }

        public string Descriptions { get; set; }

        public bool ForceCheckForUpdate { get; set; }
    }
}
