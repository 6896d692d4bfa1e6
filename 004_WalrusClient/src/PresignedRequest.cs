/*
 * Holds the five inputs of a presigned request, each set once by the constructor through a private
 * setter, and joins them into a URL in BuildUrl.
 */
using TorbeRo.Base.HttpUtil;

internal class PresignedRequest
{
    private string bucketName;
    private string objectKey;
    private string accessKey;
    private string secretKey;
    private RequestStyle requestStyle;

    public PresignedRequest(RequestStyle style, string bucket, string key, string access, string secret)
    {
        SetRequestStyle(style);
        SetBucketName(bucket);
        SetObjectKey(key);
        SetAccessKey(access);
        SetSecretKey(secret);
    }

    public string BucketName()
    {
        return bucketName;
    }

    private void SetBucketName(string value)
    {
        bucketName = value;
    }

    public string ObjectKey()
    {
        return objectKey;
    }

    private void SetObjectKey(string value)
    {
        objectKey = value;
    }

    public string AccessKey()
    {
        return accessKey;
    }

    private void SetAccessKey(string value)
    {
        accessKey = value;
    }

    public string SecretKey()
    {
        return secretKey;
    }

    private void SetSecretKey(string value)
    {
        secretKey = value;
    }

    public RequestStyle RequestStyle()
    {
        return requestStyle;
    }

    private void SetRequestStyle(RequestStyle value)
    {
        requestStyle = value;
    }

    /// <summary>
    /// Puts the bucket name directly in front of what BuildResourcePathWithSlash returns for the
    /// key, both keys, the style and false; no separator is added here, so any slash must come from
    /// that call.
    /// </summary>
    public string BuildUrl()
    {
        return BucketName() + WalrusRequest.BuildResourcePathWithSlash(ObjectKey(), AccessKey(), SecretKey(), RequestStyle(), false);
    }
}
