/// <summary>
/// A context of its own for a part of a longer call, cancelled when the call is.
/// </summary>
internal class CancellableSync : SyncContext
{
}
