/// <summary>
/// How a failed request is tried again; a request made without one is sent once.
/// </summary>
internal abstract class RetryStrategy
{
}

/// <summary>
/// Tries again a number of times, waiting some seconds between tries.
/// </summary>
internal class RetryPolicy : RetryStrategy
{
	public RetryPolicy(int retrySeconds, int retryTimes)
	{
		RetrySeconds = retrySeconds;
		RetryTimes = retryTimes;
	}

	public int RetrySeconds { get; private set; }

	public int RetryTimes { get; private set; }
}
