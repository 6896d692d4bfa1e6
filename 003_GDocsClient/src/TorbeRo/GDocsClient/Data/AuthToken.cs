/*
 * Builds an authentication token from either of two kinds of response and turns it into an
 * Authorization header value. One Parse reads a plain-text body of key=value lines and fills SID,
 * LSID and Auth. The other reads a JSON OAuth reply and fills Auth, the expiry, the token type and
 * the refresh token. All setters are private, so a token changes only inside these factories.
 */
namespace TorbeRo.GDocsClient.Data
{
	[System.Reflection.Obfuscation]
	public class AuthToken
	{
		public string SID
		{
			get;
			private set;
		}

		public string LSID
		{
			get;
			private set;
		}

		public string Auth
		{
			get;
			private set;
		}

		public AuthenticationType GAuthType
		{
			get;
			private set;
		}

		public string TokenType
		{
			get;
			private set;
		}

		public System.DateTime Expires
		{
			get;
			private set;
		}

		public string RefreshToken
		{
			get;
			private set;
		}

		private AuthToken()
		{
		}

		internal static AuthToken Parse(AuthenticationType authType, IncompleteUploadStatus response)
		{
			System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
			KeyValueList pairs;
			using (System.IO.Stream stream = response.GetBody())
			{
				using (System.IO.StreamReader reader = new System.IO.StreamReader(stream, (System.Text.Encoding)encoding))
				{
					string text = reader.ReadToEnd();
					// Splitting on both '=' and newline yields alternating key and value parts for
					// KeyValueList.ToDictionary.
					pairs = new KeyValueList(text, new char[] { '=', '\n' });
				}
			}
			// The dictionary indexer throws KeyNotFoundException if SID, LSID or Auth is absent
			// from the body.
			System.Collections.Generic.Dictionary<string, string> values = pairs.ToDictionary();
			return new AuthToken
			{
				SID = values["SID"], 
				LSID = values["LSID"], 
				Auth = values["Auth"], 
				GAuthType = authType
			};
		}

		internal static AuthToken Parse(AuthenticationType authType, OAuthResponse jsonObject)
		{
			AuthToken token = new AuthToken();
			token.GAuthType = authType;
			token.Auth = jsonObject.Get<string>("access_token");
			int expiresIn = jsonObject.Get<int>("expires_in");
			// Expires is the local time at parsing plus the lifetime: an expires_in of 3600 gives
			// one hour from now.
			token.Expires = System.DateTime.Now.AddSeconds((double)expiresIn);
			token.TokenType = jsonObject.Get<string>("token_type");
			token.RefreshToken = jsonObject.Get<string>("refresh_token");
			return token;
		}

		/// <summary>
		/// The Authorization header value: GoogleLogin for ClientLogin, OAuth for OAuth and OAuth
		/// 2.0 tokens.
		/// </summary>
		public string ToHttpHeader()
		{
			if (GAuthType == AuthenticationType.ClientLogin)
			{
				return string.Format("GoogleLogin auth={0}", Auth);
			}
			if (GAuthType == AuthenticationType.OAuth || GAuthType == AuthenticationType.OAuth2)
			{
				return string.Format("OAuth {0}", Auth);
			}
			// Any other authentication type gets no header value.
			return null;
		}
	}
}
