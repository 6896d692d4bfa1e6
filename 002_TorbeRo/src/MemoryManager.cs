using System;
using System.IO;

/// <summary>
/// Holds the limits for transfer buffers: up to the memory limit in memory, the rest spilled to
/// files in a folder of its own (made when first needed), up to the disk limit. Dispose removes
/// that folder.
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

    private long m_maxMemoryUsage;
    private long m_maxDiskUsage;
    private string m_swapFolder;

    /// <summary>
    /// An empty temporary folder means the process temp folder. When availMemPercent is above zero
    /// the memory limit is that share of the physical memory available now, else maxMemoryUsage.
    /// </summary>
    public void Start(long maxMemoryUsage, long maxDiskUsage, string temporaryFolder, int availMemPercent)
    {
        m_maxMemoryUsage = availMemPercent > 0
            ? (long)(new Microsoft.VisualBasic.Devices.ComputerInfo().AvailablePhysicalMemory / 100 * (ulong)availMemPercent)
            : maxMemoryUsage;
        m_maxDiskUsage = maxDiskUsage;
        string root = string.IsNullOrEmpty(temporaryFolder) ? Path.GetTempPath() : temporaryFolder;
        m_swapFolder = Path.Combine(root, "swap-" + System.Diagnostics.Process.GetCurrentProcess().Id);
        ErrorLogger.Info("Memory manager: {0} bytes in memory, {1} bytes on disk in {2}", m_maxMemoryUsage, m_maxDiskUsage, m_swapFolder);
    }

    public void Dispose()
    {
        if (m_swapFolder != null && Directory.Exists(m_swapFolder))
        {
            Directory.Delete(m_swapFolder, true);
        }
        m_swapFolder = null;
    }
}
