/// <summary>
/// A bucket or folder with the account it belongs to, as the distribution pages work on it.
/// </summary>
// ReSharper disable once CheckNamespace
public abstract class AccountContext : Bucket
{
	public abstract CloudSession GetConnection();
}
