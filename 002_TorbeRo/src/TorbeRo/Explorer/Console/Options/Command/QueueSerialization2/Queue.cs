/*
 * Saves and restores pending command queues as XML. GetQueueSerializer walks the dispatcher's
 * queues and turns each idle pausable command into a serialization item. Save writes the resulting
 * QueueSerializer2 tree to disk and Load reads it back. SetQueueSerializer rebuilds commands from
 * the items and hands each non-empty queue back to the dispatcher. File and serializer errors are
 * logged, not thrown, so callers see at most a null result or an unwritten file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TorbeRo.Client.Command;
using TorbeRo.Client.Command.CommandQueue;
using TorbeRo.Client.Command.CommandQueue.SerializationItems;
using TorbeRo.S3Client.AmazonCloudDrive.Command.SerializationItems;
using TorbeRo.S3Client.Glacier.Command;
using TorbeRo.S3Client.Glacier.Command.SerializationItems;
using TorbeRo.Shared.CommandConsole;
using TorbeRo.Shared.ComponentObjects;
using TorbeRo.Client.Backblaze.Command.SerializationItems;
using TorbeRo.Client.FTPEldos.Command.SerializationItems;
using TorbeRo.Client.SFTPClient.Command.SerializationItems;

namespace TorbeRo.Explorer.Console.Options.Command.QueueSerialization2 {
	/// <summary>
	/// One dispatcher queue; written as a "Queue" element holding a "Commands" list of "Command"
	/// entries.
	/// </summary>
	public class Queue {
		public Queue() {
			QueueItems = new List<QueueSerializationItemBase>();
		}

		/// <summary>
		/// The list is typed as the base item, so concrete item classes are only recognised through
		/// the XmlInclude attributes on QueueSerializer2.
		/// </summary>
		[XmlArray("Commands"), XmlArrayItem("Command", typeof(QueueSerializationItemBase))]
		public List<QueueSerializationItemBase> QueueItems { get; set; }
		
	}

	/// <summary>
	/// XmlSerializer must know every concrete type that can appear in the base-typed item lists; an
	/// item of a type not listed here makes Serialize fail, which Save then only logs.
	/// </summary>
	[XmlInclude(typeof(CommandCopyQueueSerializationItem)), XmlInclude(typeof(CommandB2CopyQueueSerializationItem)), 
	  XmlInclude(typeof(CommandAmazonCloudDriveCopyQueueSerializationItem)), 
	  XmlInclude(typeof(CommandGlacierCopyQueueSerializationItem)),
	  XmlInclude(typeof(CommandGlacierGetInventoryQueueSerializationItem)),
	  XmlInclude(typeof(GlacierArchiveSaveObject)),
	  XmlInclude(typeof(CommandFTPEldosCopyQueueSerializationItem)),
	  XmlInclude(typeof(CommandSFTPCopyQueueSerializationItem)),
	  XmlType("QueueSerializer2")]
	public class QueueSerializer2 {
		public QueueSerializer2() {
			Queues = new List<Queue>();
		}

		[XmlArray("Queues"), XmlArrayItem("Queue", typeof(Queue))]
		public List<Queue> Queues { get; set; }

		/// <summary>
		/// Creates the target folder first, then overwrites any existing file; FileShare.Read lets
		/// others read it while it is written.
		/// </summary>
		internal static void Save(QueueSerializer2 target, string fileName) {
			try {
				// The folder is the text before the last backslash; a name without one makes
				// Substring throw, and the catch below logs it.
				var directory = new DirectoryInfo(fileName.Substring(0, fileName.LastIndexOf("\\", StringComparison.InvariantCulture)));
				if(!directory.Exists) {
					directory.Create();
				}
				var serializer = new XmlSerializer(typeof(QueueSerializer2));
				using(Stream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read)) {
					serializer.Serialize(stream, target);
				}
			}
			catch(Exception exception) {
				ErrorLogger.Error("Failed to save queue", exception);
			}
		}

		/// <summary>
		/// Returns null both when the file does not exist and when reading or deserializing fails,
		/// so callers cannot tell the two cases apart.
		/// </summary>
		public static QueueSerializer2 Load(string fileName) {
			QueueSerializer2 result = null;
			try {
				var fi = new FileInfo(fileName);
				if(fi.Exists) {
					using(Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
						var serializer = new XmlSerializer(typeof(QueueSerializer2));
						result = (QueueSerializer2)serializer.Deserialize(stream);
						return result;
					}
				}
			}
			catch(Exception exception) {
				ErrorLogger.Error("Failed to load queue", exception);
			}
			return null;
		}

		/// <summary>
		/// Builds a snapshot without writing it; pass the result to Save to persist it.
		/// </summary>
		public static QueueSerializer2 GetQueueSerializer(CommandDispatcher manager) {
			var queueSerialized = new QueueSerializer2();
				
			foreach (AclOptions2 queue in manager.GetCommandQueues()) {
				Queue captionedQueue = new Queue();
				// The Queue is added before its items are known, so a queue with nothing saveable
				// still appears as an empty entry.
				queueSerialized.Queues.Add(captionedQueue);
				foreach (IQueueItem bqItem in queue.GetAllCommandItems()) {
					var baseCommand = bqItem.GetCommand() as IPausableCommand;
					// Only pausable commands that are not running are saved; running or
					// non-pausable commands are left out.
					if(baseCommand != null && !baseCommand.IsInProgress()) {
						QueueSerializationItemBase commandQueueSerializationItem = baseCommand.GetSerializationItem(OptionsFactory.Factory.Instances);
						if(commandQueueSerializationItem == null) {
							ErrorLogger.WriteLine("Serialization item for command {0} was not generated", baseCommand);
						}
						else {
							// The item is also attached to the live command before it is listed.
							baseCommand.AttachSerializationItem(commandQueueSerializationItem);
							captionedQueue.QueueItems.Add(commandQueueSerializationItem);
						}
					}
				}
			}
			return queueSerialized;
		}

		/// <summary>
		/// Rebuilding stops at the first item checked after cancelable reports Cancelled; the queue
		/// in progress is then dropped and no later queues are processed. A null cancelable means
		/// no cancellation.
		/// </summary>
		public static void SetQueueSerializer(CommandDispatcher manager, QueueSerializer2 serializer, AclOptions cancelable) {
			if(serializer != null) {
				foreach(var captionedQueue in serializer.Queues) {
					var queueItems = new List<ICloudCommand>();
					foreach(var queueItem in captionedQueue.QueueItems) {
						if(cancelable != null && cancelable.Cancelled) break;
						IPausableCommand item = queueItem.ToQueueSerializable(OptionsFactory.Factory.Instances, cancelable);
						// A null conversion result stays null through the cast and is skipped, so
						// only restorable items reach the dispatcher.
						var baseQueueItem = (ICloudCommand)item;
						if (baseQueueItem != null) {
							queueItems.Add(baseQueueItem);
						}
					}
					if (cancelable != null && cancelable.Cancelled) break;
					if (queueItems.Count > 0) { // Add item to queue only if some of it's items can be restored
						manager.AddItem(queueItems, 0, queueItems.Count);
					}
				}
			}
		}
	}
}
