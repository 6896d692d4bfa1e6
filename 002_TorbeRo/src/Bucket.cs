/// <summary>
/// A bucket (top-level container) of a cloud account, as a tab's target.
/// </summary>
public class Bucket
{
}
