using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

/// <summary>
/// A path the support report packs, as the product's files are named.
/// </summary>
public interface IPathInfo
{
    string FullPath { get; }

    string Name { get; }

    bool Exists { get; }

    /// <summary>
    /// The file system keeps the file encrypted.
    /// </summary>
    bool Encrypted { get; }

    IPathInfo Clone();
}

public class ConfigPath : IPathInfo
{
    public ConfigPath(string path)
    {
        FullPath = Path.GetFullPath(path);
    }

    public string FullPath { get; private set; }

    public string Name
    {
        get { return Path.GetFileName(FullPath); }
    }

    public bool Exists
    {
        get { return File.Exists(FullPath) || Directory.Exists(FullPath); }
    }

    public bool Encrypted
    {
        get { return Exists && (File.GetAttributes(FullPath) & FileAttributes.Encrypted) != 0; }
    }

    public IPathInfo Clone()
    {
        return new ConfigPath(FullPath);
    }
}

/// <summary>
/// The support report: a package (zip) of the product's details, the licence summary the product
/// writes and the files it names. Temporary files it was given (masked copies) are deleted once
/// packed.
/// </summary>
public abstract class ReportBuilder
{
    public class DeliveryPackageEntry
    {
        public DeliveryPackageEntry(string file, string name, bool encrypted, bool temporary = false)
        {
            File = file;
            Name = name ?? Path.GetFileName(file);
            Encrypted = encrypted;
            Temporary = temporary;
        }

        public string File { get; private set; }

        /// <summary>
        /// The entry's name in the package.
        /// </summary>
        public string Name { get; private set; }

        public bool Encrypted { get; private set; }

        public bool Temporary { get; private set; }
    }

    protected abstract DeliveryPackageEntry CreateLicenseReport();

    protected abstract string ProductId { get; }

    protected abstract string ProductAlias { get; }

    protected abstract string ProductName { get; }

    protected abstract Version ProductVersion { get; }

    protected abstract string ProductEdition();

    protected abstract string ActivationKey { get; }

    protected abstract IEnumerable<DeliveryPackageEntry> GetConfigFiles();

    protected abstract Guid ProductGuid { get; }

    protected abstract bool SupportsUpdate { get; }

    protected abstract string ProductCode();

    /// <summary>
    /// The file at the path, or the files of the folder (and of its subfolders with subfolders);
    /// nothing when there is none.
    /// </summary>
    protected void AddFolder(string path, List<DeliveryPackageEntry> files, bool subfolders)
    {
        if (File.Exists(path))
        {
            files.Add(new DeliveryPackageEntry(path, null, new ConfigPath(path).Encrypted));
        }
        else if (Directory.Exists(path))
        {
            foreach (string file in Directory.GetFiles(path, "*", subfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                files.Add(new DeliveryPackageEntry(file, file.Substring(path.Length).TrimStart(Path.DirectorySeparatorChar, '\\'), new ConfigPath(file).Encrypted));
        }
    }

    /// <summary>
    /// Writes the package; returns its entries' names.
    /// </summary>
    public List<string> CreatePackage(string packageFile)
    {
        var entries = new List<DeliveryPackageEntry> { CreateLicenseReport() };
        entries.AddRange(GetConfigFiles());
        var names = new List<string>();
        try
        {
            using (var package = new ZipArchive(File.Create(packageFile), ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(package.CreateEntry("product.txt").Open(), Encoding.UTF8))
                {
                    writer.WriteLine("{0} ({1}, {2}), version {3}, edition {4}, code {5}", ProductName, ProductAlias, ProductId, ProductVersion, ProductEdition(), ProductCode());
                    writer.WriteLine("Activation key: {0}; updates: {1}", string.IsNullOrEmpty(ActivationKey) ? "none" : "given", SupportsUpdate ? "supported" : "not supported");
                }
                names.Add("product.txt");
                foreach (DeliveryPackageEntry entry in entries.Where(e => !names.Contains(e.Name)))
                {
                    // A file another program holds open (the log) is read shared.
                    using (var source = new FileStream(entry.File, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (Stream target = package.CreateEntry(entry.Name + (entry.Encrypted ? ".encrypted" : string.Empty)).Open())
                    {
                        source.CopyTo(target);
                    }
                    names.Add(entry.Name);
                }
            }
        }
        finally
        {
            foreach (DeliveryPackageEntry entry in entries.Where(e => e.Temporary))
                File.Delete(entry.File);
        }
        return names;
    }
}
