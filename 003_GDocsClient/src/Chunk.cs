/// <summary>
/// One piece of a file that is uploaded in pieces, by its number from 0.
/// </summary>
public class Chunk
{
	public long Index { get; set; }
}
