using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TorbeRo.S3Client.CloudFront;

/// <summary>
/// The account's CloudFront origin access identities and key pairs.
/// </summary>
// ReSharper disable once CheckNamespace
public partial class CloudSession
{
	private static readonly XNamespace Ns = CloudFrontClient.Xmlns;

	/// <summary>
	/// The origin access identities by id.
	/// </summary>
	public Dictionary<string, KeyPair> GetOriginAccessIdentities()
	{
		string etag;
		XDocument list = new CloudFrontClient(GetSettings()).Send("GET", "origin-access-identity/cloudfront", null, null, out etag);
		var identities = new Dictionary<string, KeyPair>();
		foreach (XElement summary in list.Descendants(Ns + "CloudFrontOriginAccessIdentitySummary"))
		{
			var identity = new KeyPair();
			identity.SetId((string)summary.Element(Ns + "Id"));
			identity.SetCanonicalUserId((string)summary.Element(Ns + "S3CanonicalUserId"));
			identity.SetComment((string)summary.Element(Ns + "Comment"));
			identities.Add(identity.GetId(), identity);
		}
		return identities;
	}

	public KeyPairCreateResult CreateOriginAccessIdentity(string comment)
	{
		string etag;
		XElement answer = new CloudFrontClient(GetSettings()).Send("POST", "origin-access-identity/cloudfront",
			new XElement(Ns + "CloudFrontOriginAccessIdentityConfig", new XElement(Ns + "CallerReference", System.Guid.NewGuid()), new XElement(Ns + "Comment", comment)),
			null, out etag).Root;
		var identity = new KeyPairCreateResult();
		identity.SetId((string)answer.Element(Ns + "Id"));
		identity.SetCanonicalUserId((string)answer.Element(Ns + "S3CanonicalUserId"));
		identity.SetComment((string)answer.Descendants(Ns + "Comment").First());
		return identity;
	}

	/// <summary>
	/// The key pairs by name.
	/// </summary>
	public Dictionary<string, KeyPair> GetKeyPairs()
	{
		string etag;
		XDocument list = new CloudFrontClient(GetSettings()).Send("GET", "key-pair", null, null, out etag);
		var keyPairs = new Dictionary<string, KeyPair>();
		foreach (XElement item in list.Descendants(Ns + "KeyPair"))
			keyPairs.Add((string)item.Element(Ns + "Name"), ReadKeyPair(new KeyPair(), item));
		return keyPairs;
	}

	public KeyPairCreateResult CreateKeyPair(string name)
	{
		string etag;
		XElement answer = new CloudFrontClient(GetSettings()).Send("POST", "key-pair", new XElement(Ns + "KeyPairConfig", new XElement(Ns + "Name", name)), null, out etag).Root;
		return (KeyPairCreateResult)ReadKeyPair(new KeyPairCreateResult(), answer);
	}

	private static KeyPair ReadKeyPair(KeyPair keyPair, XElement item)
	{
		keyPair.SetName((string)item.Element(Ns + "Name"));
		keyPair.SetKeyId((string)item.Element(Ns + "KeyId"));
		keyPair.SetKeyValue((string)item.Element(Ns + "PrivateKey"));
		return keyPair;
	}
}
