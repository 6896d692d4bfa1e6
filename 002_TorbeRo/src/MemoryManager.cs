using System;
using System.IO;

/// <summary>
/// Holds the limits for transfer buffers: up to MaxMemoryUsage bytes in memory, the rest spilled
/// to files in a folder of its own, up to MaxDiskUsage bytes. Dispose removes that folder.
/// </summary>
public class MemoryManager : IDisposable
{
    private static MemoryManager s_instance;

    public static MemoryManager Instance()
    {
        if (s_instance == null)
        {
            s_instance = new MemoryManager();
        }
        return s_instance;
    }

    public long MaxMemoryUsage { get; private set; }
    public long MaxDiskUsage { get; private set; }
    public string SwapFolder { get; private set; }

    /// <summary>
    /// An empty temporary folder means the process temp folder. When availMemPercent is above zero
    /// the memory limit is that share of the given maximum.
    /// </summary>
    public void Start(long maxMemoryUsage, long maxDiskUsage, string temporaryFolder, int availMemPercent)
    {
        MaxMemoryUsage = availMemPercent > 0 ? maxMemoryUsage * availMemPercent / 100 : maxMemoryUsage;
        MaxDiskUsage = maxDiskUsage;
        string root = string.IsNullOrEmpty(temporaryFolder) ? Path.GetTempPath() : temporaryFolder;
        SwapFolder = Path.Combine(root, "swap-" + System.Diagnostics.Process.GetCurrentProcess().Id);
        Directory.CreateDirectory(SwapFolder);
    }

    public void Dispose()
    {
        if (SwapFolder != null && Directory.Exists(SwapFolder))
        {
            Directory.Delete(SwapFolder, true);
        }
        SwapFolder = null;
    }
}
