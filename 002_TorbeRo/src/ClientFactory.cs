/// <summary>
/// Makes the clients that work on an account's buckets and objects.
/// </summary>
// ReSharper disable once CheckNamespace
public static class ClientFactory
{
    /// <summary>
    /// The client that reads and sets the access lists of a bucket and its objects.
    /// </summary>
    public static ObjectAclClient GetCounterUploader(CloudSession connection)
    {
        return new ObjectAclClient(connection.GetClient());
    }

    /// <summary>
    /// The factory of the account's CloudFront distributions.
    /// </summary>
    public static DistributionFactory CreateDistributionFactory(CloudSession connection)
    {
        return new DistributionFactory(connection);
    }
}
