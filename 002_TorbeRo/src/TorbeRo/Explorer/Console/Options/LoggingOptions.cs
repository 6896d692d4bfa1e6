/*
 * Logging settings that are stored as XML: the level, the log path, the event list size and the
 * roll backup count. ApplyOptions pushes them to AppInfo. The backup count is kept nullable and
 * serialized through a string element. A missing element therefore reads back as 1, and unparsable
 * text becomes 0.
 */
using System;
using System.Xml.Serialization;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Options
{
    /// <summary>
    /// LoggingOptions class that stores log settings info
    /// </summary>
    [Serializable]
    [XmlType("LoggingOptions")]
    public class LoggingOptions
    {
        #region Private Fields
        /// <summary>
        /// Log level data member.
        /// </summary>
        private LoggingLevel m_level = LoggingLevel.Normal;
        /// <summary>
        /// Logging level.
        /// </summary>
        /// <remarks>Initial value is <see cref="LoggingLevel.Normal"/>.</remarks>
        public LoggingLevel LoggingLevel
        {
            get
            {
                // Until the cutoff in s_loggingTimeBomb passes, a stored level above Low reads
                // back as Low. After it, the stored level is returned unchanged.
                return DateTime.Now < s_loggingTimeBomb && m_level > Base.LoggingLevel.Low ? Base.LoggingLevel.Low : m_level;
            }

            set { m_level = value; }
        }
        [AllowImport(false)]
        public String LogPath
        {
            get
            {
                return m_logPath;
            }
            set
            {
                m_logPath = value;
            }
        }

        #endregion Private Fields

        /// <summary>
        /// The default is 500, and ApplyOptions passes the value to AppInfo.SetEventListSize as it
        /// stands.
        /// </summary>
        public int EvenListSize
        {
            get { return m_eventListSize; }
            set { m_eventListSize = value; }
        }

        /// <summary>
        /// Performs actions needed to apply logging options.
        /// Sets the log file path, logging level, event list size and number of rolled backups.
        /// </summary>
        public void ApplyOptions()
        {
            ErrorLogger.Debug7(Resources.strLogApplyLoggingSettings);

            // A null or empty path is replaced with DefaultLogPath and kept in m_logPath, so the
            // default is what gets serialized afterwards.
            if (string.IsNullOrEmpty(m_logPath))
            {
                m_logPath = DefaultLogPath;
            }
            AppInfo.SetLogPath(m_logPath);

            // This passes m_level rather than the LoggingLevel property, so the Low cap in the
            // getter does not reach AppInfo.
            AppInfo.SetLevel(m_level);
            AppInfo.SetEventListSize(m_eventListSize);
            
            AppInfo.SetMaxRollBackups(MaxSizeRollBackups);
        }

        [XmlIgnore]
        public int MaxSizeRollBackups
        {
            // An unset count reads as 1.
            get { return _maxSizeRollBackups ?? 1; }
            set { _maxSizeRollBackups = value; }
        }

        [XmlElement("MaxSizeRollBackups")]
        public string UseMaxSizeRollBackups
        {
            get {
                // XmlSerializer writes no element for a null string, so an unset count stays unset
                // after a round trip.
                if (_maxSizeRollBackups == null) {
                    return null;
                }

                return ((int)_maxSizeRollBackups).ToString();
            }
            set {
                int val;
                // A failed parse leaves val at 0, so "abc" or an empty element sets 0 backups,
                // while "3" sets 3.
                Int32.TryParse(value, out val);
                this.MaxSizeRollBackups = val;
            }
        }

        #region Properties

        private String m_logPath;
        private int m_eventListSize = 500;
        private int? _maxSizeRollBackups = null;
        [XmlIgnore]
        public static string DefaultLogPath
        {
            // The path is per user, under LocalApplicationData:
            // ProductNameInternal\Logs\tordafen.log.
            get { return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\" + OptionsFactory.ProductNameInternal + @"\Logs\tordafen.log";}
        }
        /// <summary>
        /// LoggingLevel's getter compares this cutoff with the local time from DateTime.Now.
        /// </summary>
        private static DateTime s_loggingTimeBomb = new DateTime(2014, 11, 15);

        #endregion Properties
    }
}
