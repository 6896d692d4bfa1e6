using System;
using TorbeRo.Client.Options;

/// <summary>
/// A bucket as its option pages keep it: the account's settings stored for it, and its tags.
/// </summary>
// ReSharper disable once CheckNamespace
public interface TagStore
{
	BucketItem2.BucketUserOptions GeneralUserOptions();

	/// <summary>
	/// The settings of the account, where the bucket's own are added.
	/// </summary>
	Settings UserOptions();

	string Path();

	string Name();

	/// <summary>
	/// True when the bucket may use the accelerated endpoint; where S3 has acceleration off for
	/// it, only once ask has agreed to turn it on.
	/// </summary>
	bool Confirm(Func<string, bool> ask);

	TagCollection RetrieveData();

	/// <summary>
	/// Replaces the bucket's tags by these.
	/// </summary>
	void SaveData(TagCollection tags);
}
