using System.Collections.Generic;
using TorbeRo.Base.Data;

namespace TorbeRo.Client.Security
{
	/// <summary>
	/// One entry of an access list: a principal and the rights it has.
	/// </summary>
	public class CloudClientACE
	{
		public CloudClientACE(ACLPrincipal principal)
		{
			Principal = principal;
		}

		public ACLPrincipal Principal { get; private set; }

		public bool FullControl { get; set; }

		public bool Write { get; set; }

		public bool Read { get; set; }

		public bool WriteACP { get; set; }

		public bool ReadACP { get; set; }

		/// <summary>
		/// The S3 names of the rights set: READ, WRITE, READ_ACP, WRITE_ACP, FULL_CONTROL.
		/// </summary>
		public string[] Permissions
		{
			get
			{
				var permissions = new List<string>();
				if (Read) permissions.Add("READ");
				if (Write) permissions.Add("WRITE");
				if (ReadACP) permissions.Add("READ_ACP");
				if (WriteACP) permissions.Add("WRITE_ACP");
				if (FullControl) permissions.Add("FULL_CONTROL");
				return permissions.ToArray();
			}
		}
	}
}
