/*
 * Stores the favorites list as an XML file. Load reads the file with one shared XmlSerializer, or
 * starts empty when the file is missing or unreadable, and remembers the file name. Save writes
 * back to that name and then raises Changed. Reads and writes lock on the shared serializer, so
 * one load or save runs at a time across all instances.
 */
namespace TorbeRo.Explorer.Console.Options
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    [Serializable, XmlType("Favorites")]
    public class Favorites
    {
        /// <summary>
        /// Marked NonSerialized for binary serialization; the XML comes from the public
        /// FavoritesCollection property, which XmlSerializer fills through its getter, so the lazy
        /// getter supplies the list to be filled.
        /// </summary>
        [NonSerialized]
        private FavoritesCollection m_settingsCollection;
        private static List<Type> s_types = null;
        private static XmlSerializer s_serializer = null;

        public event EventHandler Changed;

        public void Save()
        {
            Save(this, this.Path);
            // Changed is raised even when the write failed, since Save(target, fileName) logs
            // errors instead of throwing.
            if (this.Changed != null)
            {
                this.Changed(this, EventArgs.Empty);
            }
        }

        public static Favorites Load(string fileName)
        {
            Favorites favorites2;
            try
            {
                lock (XmlSerializer)
                {
                    FileInfo info = new FileInfo(fileName);
                    if (info.Exists)
                    {
                        using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            XmlReaderSettings settings = new XmlReaderSettings();
                            // DTDs are rejected and no resolver is set, so the reader never
                            // fetches external entities.
                            settings.DtdProcessing = DtdProcessing.Prohibit;
                            settings.XmlResolver = null;
                            using (XmlReader reader = XmlReader.Create(stream, settings))
                            {
                                favorites2 = (Favorites) XmlSerializer.Deserialize(reader);
                            }
                        }
                    }
                    else
                    {
                        favorites2 = new Favorites();
                    }
                }
            }
            catch (Exception exception)
            {
                favorites2 = new Favorites();
                ErrorLogger.WriteError("Failed to load Favorites", exception);
                try
                {
                    // The unreadable file is kept as a backup, for example favorites.xml.20240105143000.bak,
                    // so a later Save on the fallback instance does not replace it.
                    new FileInfo(fileName).MoveTo(string.Format("{0}.{1:yyyyMMddHHmmss}.bak", fileName, DateTime.Now));
                }
                catch (Exception backupError)
                {
                    ErrorLogger.WriteError("Failed to back up Favorites", backupError);
                }
            }
            // Path is private and so not part of the XML; it is set on every path out, including
            // the fallback, so a later Save writes to the same file.
            favorites2.Path = fileName;
            return favorites2;
        }

        internal static void Save(Favorites target, string fileName)
        {
            try
            {
                // The folder is the text before the last backslash; a name with no backslash makes
                // Substring throw, which the catch logs, and nothing is written.
                DirectoryInfo info = new DirectoryInfo(fileName.Substring(0, fileName.LastIndexOf("\\")));
                if (!info.Exists)
                {
                    info.Create();
                }
                lock (XmlSerializer)
                {
                    // FileMode.Create truncates an existing file, so the whole list is rewritten
                    // on each save.
                    using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                        XmlSerializer.Serialize(stream, target);
                    }
                }
            }
            catch (Exception exception)
            {
                ErrorLogger.WriteError("Failed to save Favorites", exception);
            }
        }

        private string Path { get; set; }

        public FavoritesCollection FavoritesCollection
        {
            get
            {
                if (this.m_settingsCollection == null)
                {
                    this.m_settingsCollection = new FavoritesCollection();
                }
                return this.m_settingsCollection;
            }
        }

        protected static XmlSerializer XmlSerializer
        {
            get
            {
                if (s_serializer == null)
                {
                    // Built on first use from Types and then reused by every load and save.
                    s_serializer = new XmlSerializer(typeof(Favorites), Types.ToArray());
                }
                return s_serializer;
            }
        }

        public static List<Type> Types
        {
            get
            {
                if (s_types == null)
                {
                    s_types = new List<Type>();
                    s_types.Add(typeof(FavoritesCollection));
                    s_types.Add(typeof(Favorites));
                }
                return s_types;
            }
        }
    }
}
