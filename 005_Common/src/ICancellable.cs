/// <summary>
/// A job that can be told to stop; it reads Cancelled between its steps.
/// </summary>
// ReSharper disable once CheckNamespace
public interface ICancellable
{
	bool Cancelled { get; }

	void Cancel();
}

/// <summary>
/// What a listing is loaded under: the listing stops when it is cancelled.
/// </summary>
// ReSharper disable once CheckNamespace
public interface ILoadContext
{
	bool Cancelled { get; }
}
