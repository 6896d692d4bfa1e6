/*
 * Wraps one run of the base copy strategy between Prepare and Restore, for sources and
 * destinations that both carry Walrus settings for which CompareWalrusCredential returns false.
 * Prepare may ask subscribers of the static ProgressChanged event whether to continue. It then
 * adds grants for the destination's principal to the source bucket and object ACLs. Finally it
 * points the source entry at the destination settings. Restore reads the fields Prepare set
 * (enabled, the saved settings, bucket, path, version and the object ACL captured before the
 * change) to put the source settings back and, for non-copy commands, the object ACL. Because
 * state lives in instance fields, each run needs its own instance.
 */
using System;

using TorbeRo.Base.Collections;
using TorbeRo.Client.Command;
using TorbeRo.Client.Command.Strategy;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;

/// <summary>
/// Walrus client strategy class
/// </summary>
public class SharedWalrusStrategy : CopyStrategy
{
	/// <summary>
	/// Static, so a handler added through ProgressChanged receives the prompts raised by every
	/// instance.
	/// </summary>
	private static event hk statusRequested;

	private bool enabled = false;
	private CopyCommandContext context = null;
	private Settings savedSettings;
	private string bucketName;
	private string objectPath;
	private AclTree originalAcl = null;
	private string versionId;

	private bool preserveAcl = false;
	private bool sharedAdded = false;

	public static event hk ProgressChanged
	{
		add { statusRequested += value; }
		remove { statusRequested -= value; }
	}

	internal Settings GetSharedSettings()
	{
		return savedSettings;
	}

	/// <summary>
	/// With no handler attached the details object keeps the value it was created with.
	/// </summary>
	private static void RaiseStatusRequested(ByteCountingSource operation, hl details)
	{
		if (null != statusRequested)
		{
			statusRequested(operation, details);
		}
	}

	public SharedWalrusStrategy()
	{
	}

	public override void A(CopyCommandContext session, StrategyMethod<CopyCommandContext> method)
	{

		// Only a BlobFile source sets versionId; for any other source the field keeps whatever it
		// held before.
		var blobSource = session.Source as BlobFile;
		if (null != blobSource)
			versionId = blobSource.H();

		context = session;
		// Prepare runs outside the try, so an exception thrown in it skips Restore; once base.A
		// starts, Restore runs even if it throws.
		this.Prepare();
		try
		{
			base.A(session, method);
		}
		finally
		{
			this.Restore();
		}
	}

	private void Prepare()
	{
		// Each guard below clears enabled so that Restore does nothing.
		if (context.Destination == null || context.Source == null)
		{
			enabled = false;
			return;
		}
		WalrusSettings sourceSettings = context.Source.A() as WalrusSettings;
		if (null == sourceSettings)
		{
			enabled = false;
			return;
		}

		WalrusSettings targetSettings = ((FileSystemEntry)context.Destination).GetSettings() as WalrusSettings;
		if (null == targetSettings)
		{
			enabled = false;
			return;
		}

		// When the comparison returns true, no grants are added and the settings are not swapped.
		if (sourceSettings.CompareWalrusCredential(targetSettings))
		{
			enabled = false;
			return;
		}

		var blobSource = context.Source as BlobFile;
		var folderSource = context.Source as WalrusFolder;
		this.bucketName = blobSource != null ? ((WalrusFolder)((FileSystemEntry)blobSource).Bnb).GetBucketName() : folderSource.GetBucketName();

		// Starts as Yes, so with no subscriber the grants below go ahead.
		var statusValue = new hl(UserResponse.Yes);
		// Combined with |=, so a true left by an earlier run on the same instance is kept.
		preserveAcl |= SettingsProvider.A().a().CopyMoveOptions.B();

		try
		{
			var acl = context.Source.C();
		}
		catch { }

		// The user is asked only when the option is off, and ForCloud turns preserve on. A Yes
		// answer also proceeds with the grants.
		if (!preserveAcl)
		{
			// fire the event
			RaiseStatusRequested(context, statusValue);

			preserveAcl |= statusValue.A() == UserResponse.ForCloud;
		}


		// For any other answer, with preservation off, no grants are added and the source settings
		// are left alone.
		if (preserveAcl || statusValue.A() == UserResponse.Yes)
		{
			var sourceFolder = context.Source.e() as WalrusFolder;
			// The principal that gets the grants is read through a client built from the
			// destination settings.
			var sourcePrincipal = RequestFactory.CreateClient(targetSettings).e();

			// The clients are built with a flag that is true when either parent folder reports
			// external or public. Only the public checks have their exceptions swallowed.
			var isSuper = false;
			if (sourceFolder != null)
			{
				isSuper |= sourceFolder.GetItemInfo().IsExternal();
				try { isSuper |= sourceFolder.GetItemInfo().IsPublic(); } catch (Exception) { }
			}
			var targetFolder = context.Destination.J() as WalrusFolder;
			if (targetFolder != null)
			{
				var folder = targetFolder.GetItemInfo();
				isSuper |= folder.IsExternal();
				try { isSuper |= targetFolder.GetItemInfo().IsPublic(); } catch (Exception) { }
			}

			var target = RequestFactory.CreateClientWithOptions(targetSettings, isSuper);
			var sharedToMeSource = RequestFactory.CreateClientWithOptions(sourceSettings, isSuper);
			var sharedToMeTarget = RequestFactory.CreateClientWithOptions(targetSettings, isSuper);

			AclTree config = null;

			ReadOnlyList<string> sourceConfig = null;
			// Reads go to the source-credential client first and fall back to the
			// destination-credential client on any exception; the writes below follow the same
			// order.
			try
			{
				config = sharedToMeSource.d(bucketName);
			}
			catch (Exception)
			{
				config = sharedToMeTarget.d(bucketName);
			}


			sourceConfig = config.a(sourcePrincipal);

			// Each of the two permissions is added only if missing, and each addition writes the
			// whole bucket ACL. When both are missing there are two writes, and the second carries
			// both grants.
			if (!sourceConfig.Contains(Resources2.StringTable.GetString4()))
			{
				config.A(sourcePrincipal, Resources2.StringTable.GetString4());

				try
				{
					sharedToMeSource.A(bucketName, config);
				}
				catch (Exception)
				{
					sharedToMeTarget.A(bucketName, config);
				}
			}

			if (!sourceConfig.Contains(Resources2.StringTable.GetString5()))
			{
				config.A(sourcePrincipal, Resources2.StringTable.GetString5());

				try
				{
					sharedToMeSource.A(bucketName, config);
				}
				catch (Exception)
				{
					sharedToMeTarget.A(bucketName, config);
				}
			}

			objectPath = context.Source.FullName;
			// These checks come after the bucket grants, so those grants stay in place even when
			// the source is neither an object nor a folder, or no longer exists.
			if (ObjectType.Object != context.Source.d() && ObjectType.Folder != context.Source.d())
			{
				enabled = false;
				return;
			}

			if (!context.Source.Exists)
			{
				enabled = false;
				return;
			}

			if (ObjectType.Folder == context.Source.d())
			{
				// Trailing slashes are trimmed before the suffix is added, so "a/b" and "a/b//"
				// give the same key.
				this.objectPath = objectPath.TrimEnd('/') + Resources2.StringTable.GetString1();
			}

			try
			{
				// The object ACL is read with the destination client first, the reverse of the
				// bucket order above.
				config = target.c(bucketName, objectPath, this.versionId);
			}
			catch (Exception)
			{
				var walrusTarget = RequestFactory.CreateClientWithOptions(sourceSettings, isSuper);
				config = walrusTarget.c(bucketName, objectPath, this.versionId);
			}
			var configuration = config.a(sourcePrincipal);

			// originalAcl is captured only when the grant is missing, and before config is
			// changed. Restore writes it back only when it is set.
			if (!configuration.Contains(Resources2.StringTable.GetString4()))
			{
				try
				{
					this.originalAcl = sharedToMeSource.c(bucketName, objectPath, versionId);
				}
				catch (Exception)
				{
					this.originalAcl = sharedToMeTarget.c(bucketName, objectPath, versionId);
				}
				config.A(sourcePrincipal, Resources2.StringTable.GetString4());

				try
				{
					sharedToMeSource.A(bucketName, objectPath, versionId, config);
				}
				catch (Exception)
				{
					sharedToMeTarget.A(bucketName, objectPath, versionId, config);
				}
			}

			// Save source settings
			this.savedSettings = new WalrusSettings();
			// Clone is given the source's current settings. Restore later hands this object back
			// to the source.
			this.GetSharedSettings().Clone((ISettings)context.Source.A());

			// set flag and change client settings for the dest walrus bucket
			context.Source.A(((FileSystemEntry)context.Destination).GetSettings());
			// Set last, so Restore undoes the swap only when the whole sequence above completed.
			enabled = true;
		}
	}

	private void Restore()
	{
		// Nothing was swapped, so there is nothing to undo.
		if (!enabled) return;
		// return walrus settings back to original
		context.Source.A(this.GetSharedSettings());

		if (sharedAdded)
		{
			var targetSettings = ((FileSystemEntry)context.Destination).GetSettings() as WalrusSettings;
			if (null != targetSettings)
			{
				if (targetSettings.SharedToMe.Contains(this.bucketName))
				{
					targetSettings.SharedToMe.Remove(this.bucketName);
				}
			}
			this.sharedAdded = false;
		}

		// A Copy keeps the added object grant; only other command types write back the captured
		// ACL.
		if (context.CommandType == CommandType.Copy)
		{
			return;
		}

		if (null != this.originalAcl)
		{
			// The client uses the source settings, which were restored just above. If that write
			// fails it retries with destination credentials, and any failure of the retry is
			// swallowed.
			var cleanupClient = RequestFactory.CreateClient(context.Source.A());
			try
			{
				try
				{
					cleanupClient.A(bucketName, objectPath, versionId, this.originalAcl);
				}
				catch (Exception)
				{
					cleanupClient = RequestFactory.CreateClient(((FileSystemEntry)context.Destination).GetSettings());
					cleanupClient.A(bucketName, objectPath, versionId, this.originalAcl);
				}
			}
			catch (Exception)
			{
				/* Ignore any exceptions */
			}
		}
	}
}
