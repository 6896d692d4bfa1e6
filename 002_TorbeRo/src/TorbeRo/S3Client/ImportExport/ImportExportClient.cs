using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using TorbeRo.S3Client.ImportExport.Data;

namespace TorbeRo.S3Client.ImportExport
{
	/// <summary>
	/// The account's Import/Export jobs, over the service's Query API (version 2010-06-01, POST
	/// form parameters signed with Signature Version 2, XML answers). The appSettings key
	/// ImportExportServiceUrl, when set, names the endpoint.
	/// </summary>
	public class ImportExportClient
	{
		private const string Version = "2010-06-01";
		private readonly ClientConfig m_config;

		public ImportExportClient(ClientConfig config)
		{
			m_config = config;
		}

		public CreateJobResult CreateJob(JobType type, string manifest, bool validateOnly)
		{
			XElement result = Call("CreateJob", new Dictionary<string, string> { { "JobType", type.ToString() }, { "Manifest", manifest }, { "ValidateOnly", validateOnly ? "true" : "false" } });
			return new CreateJobResult
			{
				JobId = Value(result, "JobId"),
				JobType = (JobType)Enum.Parse(typeof(JobType), Value(result, "JobType")),
				Signature = Value(result, "Signature"),
				SignatureFileContents = Value(result, "SignatureFileContents"),
				WarningMessage = Value(result, "WarningMessage")
			};
		}

		/// <summary>
		/// Replaces the manifest of a job not yet under way.
		/// </summary>
		public CreateJobResult UpdateJob(string jobId, string manifest, JobType type)
		{
			XElement result = Call("UpdateJob", new Dictionary<string, string> { { "JobId", jobId }, { "JobType", type.ToString() }, { "Manifest", manifest }, { "ValidateOnly", "false" } });
			return new CreateJobResult { JobId = jobId, JobType = type, WarningMessage = Value(result, "WarningMessage") };
		}

		public ListJobsResult GetJobs()
		{
			var list = new ListJobsResult();
			string marker = null;
			do
			{
				var parameters = new Dictionary<string, string>();
				if (marker != null)
					parameters["Marker"] = marker;
				XElement result = Call("ListJobs", parameters);
				foreach (XElement member in result.Elements().Where(e => e.Name.LocalName == "Jobs").Elements())
				{
					list.Jobs.Add(new JobMember
					{
						JobId = Value(member, "JobId"),
						JobType = (JobType)Enum.Parse(typeof(JobType), Value(member, "JobType")),
						CreationDate = DateTime.Parse(Value(member, "CreationDate"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal),
						IsCanceled = Value(member, "IsCanceled") == "true"
					});
				}
				marker = Value(result, "IsTruncated") == "true" && list.Jobs.Count > 0 ? list.Jobs[list.Jobs.Count - 1].JobId : null;
			}
			while (marker != null);
			return list;
		}

		public GetStatusResult GetJobStatus(string jobId)
		{
			XElement result = Call("GetStatus", new Dictionary<string, string> { { "JobId", jobId } });
			return new GetStatusResult
			{
				JobId = Value(result, "JobId"),
				JobType = (JobType)Enum.Parse(typeof(JobType), Value(result, "JobType")),
				CreationDate = DateTime.Parse(Value(result, "CreationDate"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal),
				LocationCodeString = Value(result, "LocationCode"),
				LocationMessage = Value(result, "LocationMessage"),
				ProgressCodeString = Value(result, "ProgressCode"),
				ProgressMessage = Value(result, "ProgressMessage"),
				Carrier = Value(result, "Carrier"),
				TrackingNumber = Value(result, "TrackingNumber"),
				LogBucket = Value(result, "LogBucket"),
				LogKey = Value(result, "LogKey"),
				Signature = Value(result, "Signature"),
				SignatureFileContents = Value(result, "SignatureFileContents"),
				CurrentManifest = Value(result, "CurrentManifest"),
				AwsShippingAddress = Value(result, "AwsShippingAddress"),
				WarningMessage = Value(result, "WarningMessage")
			};
		}

		public void CancelJob(string jobId)
		{
			Call("CancelJob", new Dictionary<string, string> { { "JobId", jobId } });
		}

		/// <summary>
		/// Gives the job the address its device is shipped from and returned to; the answer says
		/// where the label to put on the package is.
		/// </summary>
		public ShippingLabelResult GetShippingLabel(string jobId, string email, string name, string company, string street, string city, string state, string country, string postalCode, string phone, string taxId)
		{
			XElement result = Call("GetShippingLabel", new Dictionary<string, string>
			{
				{ "jobIds.member.1", jobId }, { "name", name }, { "company", company }, { "phoneNumber", phone }, { "country", country },
				{ "stateOrProvince", state }, { "city", city }, { "postalCode", postalCode }, { "street1", street }, { "email", email }, { "taxId", taxId }
			});
			return new ShippingLabelResult { ShippingLabelURL = Value(result, "ShippingLabelURL"), Warning = Value(result, "Warning") };
		}

		/// <summary>
		/// Whether the account is signed up for the service: the service refuses a list of its
		/// jobs with OptInRequired when it is not.
		/// </summary>
		public bool IsSignedUp()
		{
			try
			{
				Call("ListJobs", new Dictionary<string, string> { { "MaxJobs", "1" } });
				return true;
			}
			catch (ImportExportException ex)
			{
				if (ex.Code == "OptInRequired")
					return false;
				throw;
			}
		}

		private static string Value(XElement parent, string name)
		{
			XElement element = parent.Elements().FirstOrDefault(e => e.Name.LocalName == name);
			return element == null ? null : element.Value;
		}

		/// <summary>
		/// One action; its result element (ActionResult) or the service's error as an
		/// ImportExportException.
		/// </summary>
		private XElement Call(string action, IDictionary<string, string> parameters)
		{
			var uri = new Uri(ConfigurationManager.AppSettings["ImportExportServiceUrl"] ?? "https://importexport.amazonaws.com/");
			var all = new SortedDictionary<string, string>(parameters.Where(p => p.Value != null).ToDictionary(p => p.Key, p => p.Value), StringComparer.Ordinal);
			all["Action"] = action;
			all["Version"] = Version;
			all["AWSAccessKeyId"] = m_config.AccessKey;
			all["SignatureMethod"] = "HmacSHA256";
			all["SignatureVersion"] = "2";
			all["Timestamp"] = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
			string query = string.Join("&", all.Select(p => Encode(p.Key) + "=" + Encode(p.Value)));
			string host = uri.IsDefaultPort ? uri.Host : uri.Host + ":" + uri.Port;
			string toSign = "POST\n" + host.ToLowerInvariant() + "\n" + uri.AbsolutePath + "\n" + query;
			string signature = Convert.ToBase64String(new HMACSHA256(Encoding.UTF8.GetBytes(m_config.SecretKey)).ComputeHash(Encoding.UTF8.GetBytes(toSign)));
			byte[] body = Encoding.UTF8.GetBytes(query + "&Signature=" + Encode(signature));
			try
			{
				using (HttpWebResponse response = RestRequest.Send("POST", uri.AbsoluteUri, null, body, "application/x-www-form-urlencoded; charset=utf-8"))
				using (var reader = new StreamReader(response.GetResponseStream()))
					return XElement.Parse(reader.ReadToEnd()).Elements().First(e => e.Name.LocalName == action + "Result");
			}
			catch (WebException ex)
			{
				var response = ex.Response as HttpWebResponse;
				string text = ex.Message.Substring(ex.Message.IndexOf(": ", StringComparison.Ordinal) + 2);
				if (response == null || !text.StartsWith("<"))
					throw;
				XElement error = XElement.Parse(text).Descendants().First(e => e.Name.LocalName == "Error");
				throw new ImportExportException(Value(error, "Code"), Value(error, "Message"), ex);
			}
		}

		/// <summary>
		/// RFC 3986 percent-encoding, as Signature Version 2 signs the parameters.
		/// </summary>
		private static string Encode(string value)
		{
			var text = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(value))
			{
				char c = (char)b;
				if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '~')
					text.Append(c);
				else
					text.Append('%').Append(b.ToString("X2"));
			}
			return text.ToString();
		}
	}
}
