/// <summary>
/// Lets a long job be cancelled from outside: the job reads Cancelled between its steps.
/// </summary>
public class AclOptions : ICancellable, ILoadContext
{
	private volatile bool m_cancelled;

	public bool Cancelled
	{
		get { return m_cancelled; }
	}

	public void Cancel()
	{
		m_cancelled = true;
	}
}
