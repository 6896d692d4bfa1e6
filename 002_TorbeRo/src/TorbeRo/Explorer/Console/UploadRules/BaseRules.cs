using System;

namespace TorbeRo.Explorer.Console.UploadRules
{
	/// <summary>
	/// One upload rule, kept in the upload rules file.
	/// </summary>
	[Serializable]
	public class BaseRules
	{
	}
}
