namespace TorbeRo.Base
{
	/// <summary>
	/// Makes a value each time it is called, such as a fresh stream for a request sent again.
	/// </summary>
	public delegate T Producer<T>();
}
