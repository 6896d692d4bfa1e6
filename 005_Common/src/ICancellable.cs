/// <summary>
/// A job that can be told to stop; it reads Cancelled between its steps.
/// </summary>
public interface ICancellable
{
	bool Cancelled { get; }

	void Cancel();
}
