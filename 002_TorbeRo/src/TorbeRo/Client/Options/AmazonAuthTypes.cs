namespace TorbeRo.Client.Options
{
	/// <summary>
	/// How an Amazon account signs in: with its access keys, or with the credentials of the
	/// machine's instance profile. LongTerm is the access keys' other name.
	/// </summary>
	public enum AmazonAuthTypes
	{
		PERMANENT_CREDENTIALS,
		INSTANCE_PROFILE_CREDENTIALS,
		LongTerm = PERMANENT_CREDENTIALS
	}
}
