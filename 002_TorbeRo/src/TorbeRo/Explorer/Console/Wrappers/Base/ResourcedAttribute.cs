using System;

namespace TorbeRo.Explorer.Console.Wrappers.Base
{
	/// <summary>
	/// The resource names of a wrapped property's label and description.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ResourcedAttribute : Attribute
	{
		public ResourcedAttribute(string name, string description)
		{
			Name = name;
			Description = description;
		}

		public string Name { get; private set; }

		public string Description { get; private set; }
	}
}
