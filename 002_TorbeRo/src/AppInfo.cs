using System;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using TorbeRo.Base;

/// <summary>
/// The program's logger. Each instance is a log4net logger; all of them write to one rolling log
/// file, once a file name is set, and to a list of the latest events kept in memory.
/// </summary>
public class AppInfo : LogImpl
{
    private static readonly Hierarchy s_hierarchy = (Hierarchy)LogManager.GetRepository(typeof(AppInfo).Assembly);
    private static readonly RollingFileAppender s_file = new RollingFileAppender();
    private static readonly EventList s_events = new EventList();

    static AppInfo()
    {
        PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline%exception");
        layout.ActivateOptions();
        s_file.Name = "file";
        s_file.Layout = layout;
        s_file.AppendToFile = true;
        s_file.RollingStyle = RollingFileAppender.RollingMode.Size;
        s_events.Layout = layout;
        s_events.Fix = FixFlags.Partial;
        s_hierarchy.Root.AddAppender(s_events);
        s_hierarchy.Configured = true;
    }

    private AppInfo(ILogger logger) : base(logger)
    {
    }

    public static AppInfo GetLogger(string name)
    {
        return new AppInfo(s_hierarchy.GetLogger(name));
    }

    /// <summary>
    /// Opens the log file at this path (its folder is created) and writes every later event there.
    /// </summary>
    public static void SetFileName(string fileName)
    {
        lock (s_file)
        {
            s_file.File = fileName;
            s_file.ActivateOptions();
            if (s_hierarchy.Root.GetAppender(s_file.Name) == null)
            {
                s_hierarchy.Root.AddAppender(s_file);
            }
        }
    }

    /// <summary>
    /// The folder of the log file (where it goes by default until one is set).
    /// </summary>
    public static string Root
    {
        get { return System.IO.Path.GetDirectoryName(s_file.File ?? TorbeRo.Explorer.Console.Options.LoggingOptions.DefaultLogPath); }
    }

    /// <summary>
    /// The system the program runs on, one item a line: operating system, runtime, machine, and the
    /// free space of the log folder's drive (of every ready drive with allDrives).
    /// </summary>
    public static string GetStorageSystemBlock(bool allDrives)
    {
        var block = new System.Text.StringBuilder();
        block.AppendLine("Operating system: " + Environment.OSVersion);
        block.AppendLine("Runtime: " + Environment.Version + (Type.GetType("Mono.Runtime") != null ? " (Mono)" : string.Empty));
        block.AppendLine("Machine: " + Environment.MachineName + ", " + Environment.ProcessorCount + " processors");
        string rootDrive = System.IO.Path.GetPathRoot(System.IO.Path.GetFullPath(Root));
        foreach (System.IO.DriveInfo drive in System.IO.DriveInfo.GetDrives())
        {
            if ((allDrives || drive.Name == rootDrive) && drive.IsReady)
                block.AppendLine(string.Format("Drive {0}: {1} free of {2}", drive.Name, ArrayUtils.FormatBytesToString(drive.AvailableFreeSpace, 3, 1), ArrayUtils.FormatBytesToString(drive.TotalSize, 3, 1)));
        }
        return block.ToString();
    }

    public static void SetLogPath(string path)
    {
        SetFileName(path);
    }

    public static void SetLevel(LoggingLevel level)
    {
        s_hierarchy.Root.Level = level == LoggingLevel.Debug ? Level.Debug : level == LoggingLevel.Normal ? Level.Info : Level.Warn;
    }

    public static void SetEventListSize(int size)
    {
        s_events.Size = size;
    }

    public static void SetMaxRollBackups(int count)
    {
        s_file.MaxSizeRollBackups = count;
    }

    /// <summary>
    /// Keeps at most Size of the latest events; older ones are dropped.
    /// </summary>
    private sealed class EventList : MemoryAppender
    {
        public int Size = 500;

        protected override void Append(LoggingEvent loggingEvent)
        {
            base.Append(loggingEvent);
            lock (m_eventsList)
            {
                while (m_eventsList.Count > Size)
                {
                    m_eventsList.RemoveAt(0);
                }
            }
        }
    }
}
