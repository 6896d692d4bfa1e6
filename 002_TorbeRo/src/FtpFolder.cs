using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using TorbeRo.Client.IO;

/// <summary>
/// A folder of an FTP server, or with an empty path its root.
/// </summary>
// ReSharper disable once CheckNamespace
public class FtpFolder : Bucket
{
    /// <summary>
    /// A line of a Unix-style listing: type and rights, links, owner, group, size, date, name.
    /// </summary>
    private static readonly Regex s_line = new Regex(@"^(?<type>[-dl])\S+\s+\d+\s+\S+\s+\S+\s+(?<size>\d+)\s+(?<date>\w{3}\s+\d+\s+[\d:]+)\s+(?<name>.+)$");
    private readonly FtpProvider m_account;

    public FtpFolder(FtpProvider account, Bucket parent, string path)
    {
        m_account = account;
        Initialize(account.GetSettings());
        ParentItem = parent;
        Path = path.Trim('/');
        Name = Path.Length == 0 ? account.GetSettings().Name : Path.Substring(Path.LastIndexOf('/') + 1);
        ItemType = Path.Length == 0 ? ObjectType.Root : ObjectType.Folder;
    }

    private string Child(string name)
    {
        return Path.Length == 0 ? name : Path + "/" + name;
    }

    public override bool Exists
    {
        get
        {
            try
            {
                m_account.Run(WebRequestMethods.Ftp.ListDirectory, Path + "/");
                return true;
            }
            catch (WebException ex)
            {
                if (ex.Response is FtpWebResponse && ((FtpWebResponse)ex.Response).StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                    return false;
                throw;
            }
        }
    }

    public override List<StorageItem> GetItems()
    {
        var items = new List<StorageItem>();
        using (WebResponse response = m_account.Request(WebRequestMethods.Ftp.ListDirectoryDetails, Path.Length == 0 ? string.Empty : Path + "/").GetResponse())
        using (var reader = new StreamReader(response.GetResponseStream()))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                Match match = s_line.Match(line);
                if (!match.Success || match.Groups["name"].Value == "." || match.Groups["name"].Value == "..")
                    continue;
                string name = match.Groups["name"].Value;
                StorageItem item = match.Groups["type"].Value == "d"
                    ? (StorageItem)new FtpFolder(m_account, this, Child(name))
                    : new FtpFileItem(m_account, this, Child(name)) { Size = long.Parse(match.Groups["size"].Value) };
                item.TimeStamp = ParseDate(match.Groups["date"].Value);
                items.Add(item);
            }
        }
        return items;
    }

    /// <summary>
    /// "Dec 14 13:04" (this year) or "Dec 14 2025".
    /// </summary>
    private static DateTime ParseDate(string text)
    {
        text = Regex.Replace(text, @"\s+", " ");
        DateTime date;
        if (DateTime.TryParseExact(text, "MMM d yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out date))
            return date;
        if (DateTime.TryParseExact(DateTime.UtcNow.Year + " " + text, "yyyy MMM d HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out date))
            return date;
        return DateTime.MinValue;
    }

    public override Bucket CreateFolder(string name)
    {
        m_account.Run(WebRequestMethods.Ftp.MakeDirectory, Child(name));
        return new FtpFolder(m_account, this, Child(name));
    }

    public override StorageItem CreateItem(string name)
    {
        return new FtpFileItem(m_account, this, Child(name));
    }

    /// <summary>
    /// Deletes what the folder holds, then the folder.
    /// </summary>
    public override void Delete(DeleteResourceOptions eventSync)
    {
        foreach (StorageItem item in GetItems())
            item.Delete(eventSync);
        m_account.Run(WebRequestMethods.Ftp.RemoveDirectory, Path);
    }

    public override void Rename(string newName, DeleteResourceOptions eventSync)
    {
        FtpWebRequest request = m_account.Request(WebRequestMethods.Ftp.Rename, Path);
        request.RenameTo = newName;
        request.GetResponse().Close();
    }
}
