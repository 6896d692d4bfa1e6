/*
 * Holds one property result for a resource: its name, the XML element that carries the value, and
 * a status code. All four are set once in the constructor and exposed read-only.
 */
using System.Xml.Linq;

namespace DavService.DAL
{
    public class PropertyValue : IPropertyValue, IPropertyName
    {
        private IResource resource;
        private XName name;
        private XElement value;
        /// <summary>
        /// Holds codes such as 200 for a value that was found or 404 for an unknown property, as
        /// ResourceBase.GetPropertyValues sets them.
        /// </summary>
        private int status;

        public PropertyValue(IResource resource, XName name, XElement value, int status)
        {
            this.resource = resource;
            this.name = name;
            this.value = value;
            this.status = status;
        }

        #region IPropertyValue implementation

        public System.Xml.Linq.XElement Value
        {
            get { return value; }
        }

        public int Status
        {
            get { return status; }
        }

        public IResource Resource
        {
            get { return resource; }
        }

        public System.Xml.Linq.XName Name
        {
            get { return name; }
        }

        #endregion
    }
}
