using System.ComponentModel;
using System.Linq;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Wrappers.Base
{
	/// <summary>
	/// An object shown in a property grid whose properties take their labels and descriptions from
	/// the resources their Resourced attribute names.
	/// </summary>
	public class BaseWrapper : CustomTypeDescriptor
	{
		public override PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		public override PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
		{
			return new PropertyDescriptorCollection(TypeDescriptor.GetProperties(GetType(), attributes).Cast<PropertyDescriptor>()
				.Select(p => (PropertyDescriptor)new ResourcedProperty(p)).ToArray());
		}

		public override object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		private class ResourcedProperty : PropertyDescriptor
		{
			private readonly PropertyDescriptor m_inner;
			private readonly ResourcedAttribute m_resourced;

			public ResourcedProperty(PropertyDescriptor inner)
				: base(inner)
			{
				m_inner = inner;
				m_resourced = inner.Attributes.OfType<ResourcedAttribute>().FirstOrDefault();
			}

			public override string DisplayName
			{
				get { return m_resourced == null ? m_inner.DisplayName : Resources.ResourceManager.GetString(m_resourced.Name) ?? m_inner.DisplayName; }
			}

			public override string Description
			{
				get { return m_resourced == null ? m_inner.Description : Resources.ResourceManager.GetString(m_resourced.Description) ?? m_inner.Description; }
			}

			public override System.Type ComponentType { get { return m_inner.ComponentType; } }
			public override bool IsReadOnly { get { return m_inner.IsReadOnly; } }
			public override System.Type PropertyType { get { return m_inner.PropertyType; } }
			public override bool CanResetValue(object component) { return false; }
			public override object GetValue(object component) { return m_inner.GetValue(component); }
			public override void ResetValue(object component) { }
			public override void SetValue(object component, object value) { m_inner.SetValue(component, value); }
			public override bool ShouldSerializeValue(object component) { return false; }
		}
	}
}
