/// <summary>
/// Serializable holder for a single public string field, Payload.
/// </summary>
[System.Serializable]
public class TextPayload
{
	public string Payload;

	public TextPayload()
	{
	}
}
