using System;

namespace TorbeRo.Explorer.Console.Options
{
	/// <summary>
	/// Marks an option property that settings import may or may not copy from another edition.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class AllowImportAttribute : Attribute
	{
		private readonly bool m_allowed;

		public AllowImportAttribute(bool allowed)
		{
			m_allowed = allowed;
		}

		public bool IsAllowed()
		{
			return m_allowed;
		}
	}
}
