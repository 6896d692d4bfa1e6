using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TorbeRo.Client.Command;
using TorbeRo.Client.Command.CommandQueue.SerializationItems;
using TorbeRo.Explorer.Console.Options.Command.QueueSerialization2;
using TorbeRo.Shared.ComponentObjects;

namespace TorbeRo.Explorer.Console.Options.Command {
	/// <summary>
	/// The first queue file (queue.list): saved commands in one list, restored as one queue. The
	/// queue is now saved in queue2.list; this file is still read, and is written back empty so
	/// that what it held is restored only once.
	/// </summary>
	public class QueueSerializer {
		public QueueSerializer() {
			QueueItems = new List<QueueSerializationItemBase>();
		}

		[XmlArray("Commands"), XmlArrayItem("Command", typeof(QueueSerializationItemBase))]
		public List<QueueSerializationItemBase> QueueItems { get; set; }

		/// <summary>
		/// The item types are the ones the second format lists.
		/// </summary>
		private static XmlSerializer CreateSerializer() {
			var types = new List<Type>();
			foreach (XmlIncludeAttribute include in typeof(QueueSerializer2).GetCustomAttributes(typeof(XmlIncludeAttribute), false)) {
				types.Add(include.Type);
			}
			return new XmlSerializer(typeof(QueueSerializer), types.ToArray());
		}

		public static void Save(QueueSerializer target, string fileName) {
			try {
				Directory.CreateDirectory(Path.GetDirectoryName(fileName));
				using (Stream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read)) {
					CreateSerializer().Serialize(stream, target);
				}
			}
			catch (Exception exception) {
				ErrorLogger.Error("Failed to save queue", exception);
			}
		}

		/// <summary>
		/// Null when the file is missing or cannot be read.
		/// </summary>
		public static QueueSerializer Load(string fileName) {
			try {
				if (File.Exists(fileName)) {
					using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
						return (QueueSerializer)CreateSerializer().Deserialize(stream);
					}
				}
			}
			catch (Exception exception) {
				ErrorLogger.Error("Failed to load queue", exception);
			}
			return null;
		}

		/// <summary>
		/// Nothing of the dispatcher goes to this file any more: its queues are saved by QueueSerializer2.
		/// </summary>
		public static QueueSerializer GetQueueSerializer(CommandDispatcher manager) {
			return new QueueSerializer();
		}

		/// <summary>
		/// The commands that can be restored are queued together; the others are skipped.
		/// </summary>
		public static void SetQueueSerializer(CommandDispatcher manager, QueueSerializer serializer) {
			if (serializer == null) {
				return;
			}
			var commands = new List<ICloudCommand>();
			foreach (QueueSerializationItemBase item in serializer.QueueItems) {
				IPausableCommand command = item.ToQueueSerializable(OptionsFactory.Factory.Instances, null);
				if (command != null) {
					commands.Add((ICloudCommand)command);
				}
			}
			if (commands.Count > 0) {
				manager.AddItem(commands, 0, commands.Count);
			}
		}
	}
}
