using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

/// <summary>
/// One HTTP request of the storage services that answer in JSON (Swift, B2, Cloud Drive, Glacier),
/// through the proxy the options set: a refused request is thrown as a WebException that carries
/// the service's own message.
/// </summary>
// ReSharper disable once CheckNamespace
public static class RestRequest
{
    public static HttpWebResponse Send(string method, string url, IDictionary<string, string> headers, byte[] body, string contentType)
    {
        var request = (HttpWebRequest)WebRequest.Create(url);
        request.Method = method;
        if (headers != null)
        {
            foreach (KeyValuePair<string, string> header in headers)
                request.Headers[header.Key] = header.Value;
        }
        if (body != null)
        {
            request.ContentType = contentType;
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);
        }
        else if (method == "PUT" || method == "POST")
        {
            request.ContentLength = 0;
        }
        try
        {
            return (HttpWebResponse)request.GetResponse();
        }
        catch (WebException ex)
        {
            var response = ex.Response as HttpWebResponse;
            if (response == null)
                throw;
            string text;
            using (var reader = new StreamReader(response.GetResponseStream()))
                text = reader.ReadToEnd();
            throw new WebException(string.Format("{0} {1}: {2}", (int)response.StatusCode, response.StatusDescription, text), ex, ex.Status, response);
        }
    }

    /// <summary>
    /// Sends the object (when not null) as JSON and reads the JSON answer.
    /// </summary>
    public static Dictionary<string, object> Json(string method, string url, IDictionary<string, string> headers, object body)
    {
        byte[] data = body == null ? null : Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(body));
        using (HttpWebResponse response = Send(method, url, headers, data, "application/json"))
            return ReadJson(response);
    }

    public static Dictionary<string, object> ReadJson(HttpWebResponse response)
    {
        object value = ReadJsonValue(response);
        return value as Dictionary<string, object> ?? new Dictionary<string, object>();
    }

    /// <summary>
    /// The answer as JSON values: an object is a Dictionary, an array an object[].
    /// </summary>
    public static object ReadJsonValue(HttpWebResponse response)
    {
        using (var reader = new StreamReader(response.GetResponseStream()))
        {
            string text = reader.ReadToEnd();
            return text.Length == 0 ? null : new JavaScriptSerializer().DeserializeObject(text);
        }
    }

    /// <summary>
    /// Whether the request failed because the service has nothing at that address.
    /// </summary>
    public static bool IsNotFound(WebException ex)
    {
        var response = ex.Response as HttpWebResponse;
        return response != null && response.StatusCode == HttpStatusCode.NotFound;
    }
}
