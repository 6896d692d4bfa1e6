namespace TorbeRo.S3Client.WebService {
    using System.Configuration;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Client of the SG users web service: the users an SG account's owner (e-mail, password and
    /// account id) made, and each user's rights on the account's buckets. The address is the
    /// SGServiceUrl setting.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SGMSoap", Namespace=SGM.Namespace)]
    public class SGM : SoapHttpClientProtocol {

        public const string Namespace = "http://www.vendor.example/sg";

        /// <summary>
        /// Read before the first client is made: in an application domain of its own, Mono's web
        /// services configuration hides the application's settings once a client exists.
        /// </summary>
        private static readonly string ServiceUrl = ConfigurationManager.AppSettings["SGServiceUrl"];

        public SGM() {
            if (ServiceUrl != null) {
                this.Url = ServiceUrl;
            }
        }

        [SoapDocumentMethodAttribute(Namespace + "/GetUsers", RequestNamespace=Namespace, ResponseNamespace=Namespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public SGUser[] GetUsers(string ownerEmail, string ownerPassword, string accountId) {
            return (SGUser[])this.Invoke("GetUsers", new object[] { ownerEmail, ownerPassword, accountId })[0];
        }

        [SoapDocumentMethodAttribute(Namespace + "/AddUser", RequestNamespace=Namespace, ResponseNamespace=Namespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public SGUser AddUser(string ownerEmail, string ownerPassword, string accountId, string email, string password) {
            return (SGUser)this.Invoke("AddUser", new object[] { ownerEmail, ownerPassword, accountId, email, password })[0];
        }

        [SoapDocumentMethodAttribute(Namespace + "/RemoveUser", RequestNamespace=Namespace, ResponseNamespace=Namespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void RemoveUser(string ownerEmail, string ownerPassword, string accountId, string userId) {
            this.Invoke("RemoveUser", new object[] { ownerEmail, ownerPassword, accountId, userId });
        }

        [SoapDocumentMethodAttribute(Namespace + "/GetUserBuckets", RequestNamespace=Namespace, ResponseNamespace=Namespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public S3Object[] GetUserBuckets(string ownerEmail, string ownerPassword, string accountId, string userId) {
            return (S3Object[])this.Invoke("GetUserBuckets", new object[] { ownerEmail, ownerPassword, accountId, userId })[0];
        }

        /// <summary>
        /// Sets the user's rights on the bucket; 0 takes them away.
        /// </summary>
        [SoapDocumentMethodAttribute(Namespace + "/AddUserBucket", RequestNamespace=Namespace, ResponseNamespace=Namespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void AddUserBucket(string ownerEmail, string ownerPassword, string accountId, string userId, string bucketName, int permission) {
            this.Invoke("AddUserBucket", new object[] { ownerEmail, ownerPassword, accountId, userId, bucketName, permission });
        }
    }

    /// <summary>
    /// A user of an SG account.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=SGM.Namespace)]
    public class SGUser {
        public string Email { get; set; }

        public string UserID { get; set; }
    }

    /// <summary>
    /// A bucket a user has rights on, and the rights' code (read 7, delete 16, write 32, admin 72,
    /// added up).
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=SGM.Namespace)]
    public class S3Object {
        public string BucketName { get; set; }

        public int Permission { get; set; }
    }
}
