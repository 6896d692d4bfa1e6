using System;

namespace TorbeRo.Client.Security
{
	/// <summary>
	/// An access list kept in the settings file (the ACL last applied to a bucket).
	/// </summary>
	[Serializable]
	public class FakeCloudClientACL
	{
		/// <summary>
		/// The types a settings serializer must know to write and read access lists.
		/// </summary>
		public static readonly Type[] SerializeTypes = { typeof(FakeCloudClientACL) };
	}
}
