/// <summary>
/// A CloudFront key pair (name, key id, private key), or an origin access identity (id,
/// comment, canonical user id of its S3 user), as the private content pages list them.
/// </summary>
// ReSharper disable once CheckNamespace
public class KeyPair
{
	private string m_name;
	private string m_keyId;
	private string m_keyValue;
	private string m_id;
	private string m_comment;
	private string m_canonicalUserId;

	public string GetName() { return m_name; }
	public void SetName(string value) { m_name = value; }
	public string GetKeyId() { return m_keyId; }
	public void SetKeyId(string value) { m_keyId = value; }
	public string GetKeyValue() { return m_keyValue; }
	public void SetKeyValue(string value) { m_keyValue = value; }
	public string GetId() { return m_id; }
	public void SetId(string value) { m_id = value; }
	public string GetComment() { return m_comment; }
	public void SetComment(string value) { m_comment = value; }
	public string GetCanonicalUserId() { return m_canonicalUserId; }
	public void SetCanonicalUserId(string value) { m_canonicalUserId = value; }
}

/// <summary>
/// What creating a key pair or an origin access identity gave back.
/// </summary>
// ReSharper disable once CheckNamespace
public class KeyPairCreateResult : KeyPair
{
	/// <summary>
	/// What the identity was created with, to tell requests apart.
	/// </summary>
	public string CallerReference { get; set; }

	/// <summary>
	/// The canonical user id of an origin access identity's S3 user.
	/// </summary>
	public string S3CanonicalUserId
	{
		get { return GetCanonicalUserId(); }
	}
}
