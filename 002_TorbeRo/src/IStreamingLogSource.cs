/// <summary>
/// Marks a log source whose log is a streaming distribution's.
/// </summary>
// ReSharper disable once CheckNamespace
public interface IStreamingLogSource
{
}
