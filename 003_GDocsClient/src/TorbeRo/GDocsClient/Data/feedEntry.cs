/*
 * Maps one Atom feed entry for XmlSerializer, mixing standard Atom elements with Google data
 * extensions. Properties without a namespace take the Atom namespace from the class attribute.
 * lastViewed, etag, feedLink, resourceId, quotaBytesUsed and lastModifiedBy use the Google data
 * namespace, and edited uses the Atom Publishing namespace. The category and link arrays are
 * written as repeated elements. ToString gives a two-line summary of the title and id.
 */
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

namespace TorbeRo.GDocsClient.Data
{
	[System.Serializable]
	[System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "http://www.w3.org/2005/Atom")]
	[Obfuscation]
	public class feedEntry
	{
		private string idField;

		private System.DateTime publishedField;

		private System.DateTime updatedField;

		private feedEntryCategory[] categoryField;

		private string titleField;

		private feedEntryContent contentField;

		private feedEntryLink[] linkField;

		private feedEntryAuthor authorField;

		private System.DateTime editedField;

		private string resourceIdField;

		private long quotaBytesUsedField;

		private bool writersCanInviteField;

		private feedAuthor lastModifiedByField;

		/// <summary>
		/// When the element is absent, the property keeps its default value, DateTime.MinValue.
		/// </summary>
		[XmlElement(Namespace = "http://schemas.google.com/g/2005", ElementName = "lastViewed")]
		public System.DateTime lastViewed
		{
			get;
			set;
		}

		/// <summary>
		/// Read as an XML attribute on the entry element itself, not as a child element.
		/// </summary>
		[XmlAttribute(Namespace = "http://schemas.google.com/g/2005")]
		public string etag
		{
			get;
			set;
		}

		/// <summary>
		/// Typed feedEntryLink, so it carries the same rel, type and href attributes as the entries
		/// in link.
		/// </summary>
		[XmlElement(Namespace = "http://schemas.google.com/g/2005")]
		public feedEntryLink feedLink
		{
			get;
			set;
		}

		[XmlElement(Namespace = "http://schemas.google.com/g/2005")]
		public string resourceId
		{
			get
			{
				return resourceIdField;
			}
			set
			{
				resourceIdField = value;
			}
		}

		[XmlElement(Namespace = "http://schemas.google.com/g/2005")]
		public long quotaBytesUsed
		{
			get
			{
				return quotaBytesUsedField;
			}
			set
			{
				quotaBytesUsedField = value;
			}
		}

		/// <summary>
		/// No namespace is given, so this element is serialized in the class's Atom namespace.
		/// </summary>
		[XmlElement]
		public bool writersCanInvite
		{
			get
			{
				return writersCanInviteField;
			}
			set
			{
				writersCanInviteField = value;
			}
		}

		[XmlElement(Namespace = "http://schemas.google.com/g/2005")]
		public feedAuthor lastModifiedBy
		{
			get
			{
				return lastModifiedByField;
			}
			set
			{
				lastModifiedByField = value;
			}
		}

		public string id
		{
			get
			{
				return idField;
			}
			set
			{
				idField = value;
			}
		}

		public System.DateTime published
		{
			get
			{
				return publishedField;
			}
			set
			{
				publishedField = value;
			}
		}

		[XmlElement(Namespace = "http://www.w3.org/2007/app")]
		public System.DateTime edited
		{
			get
			{
				return editedField;
			}
			set
			{
				editedField = value;
			}
		}

		public System.DateTime updated
		{
			get
			{
				return updatedField;
			}
			set
			{
				updatedField = value;
			}
		}

		/// <summary>
		/// Each category becomes its own element directly under the entry, with no wrapper. An
		/// entry with no categories leaves the array null.
		/// </summary>
		[System.Xml.Serialization.XmlElement("category")]
		public feedEntryCategory[] category
		{
			get
			{
				return categoryField;
			}
			set
			{
				categoryField = value;
			}
		}

		public string title
		{
			get
			{
				return titleField;
			}
			set
			{
				titleField = value;
			}
		}

		public feedEntryContent content
		{
			get
			{
				return contentField;
			}
			set
			{
				contentField = value;
			}
		}

		[System.Xml.Serialization.XmlElement("link")]
		public feedEntryLink[] link
		{
			get
			{
				return linkField;
			}
			set
			{
				linkField = value;
			}
		}

		public feedEntryAuthor author
		{
			get
			{
				return authorField;
			}
			set
			{
				authorField = value;
			}
		}

		/// <summary>
		/// AppendLine puts Environment.NewLine between the lines, giving for example "Title:
		/// Report" then "Id: 42". A null title or id prints as empty text.
		/// </summary>
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat("Title: {0}", title);
			stringBuilder.AppendLine();
			stringBuilder.AppendFormat("Id: {0}", id);
			return stringBuilder.ToString();
		}
	}
}
