/*
 * Pairs a resource with an XML property name and exposes both read-only through IPropertyName.
 * PropertyNameCollection has only an empty constructor.
 */
using System.Xml.Linq;

namespace DavService.DAL
{
    public class PropertyName : IPropertyName
    {
        private IResource resource;

        private XName propertyName;

        public PropertyName(IResource resource, XName propertyName)
        {
            // Both values are fixed at construction; nothing here checks them for null.
            this.propertyName = propertyName;
            this.resource = resource;
        }

        #region IPropertyName implementation

        public IResource Resource
        {
            get { return resource; }
        }

        public XName Name
        {
            get { return propertyName; }
        }

        #endregion
    }

    public class PropertyNameCollection
    {
        public PropertyNameCollection()
        {

        }
    }
}
