namespace TorbeRo.WalrusClient.Walrus {
	/// <summary>
	/// Specifies the datacenter where the bucket should be created
	/// </summary>
	[System.Reflection.Obfuscation]
	public enum Datacenter {
		US,
		EU,
		US_WEST_1,
		/// <summary>
		/// Kept apart from the ordered values at a fixed number, so datacenters added later can
		/// take the next numbers without shifting it.
		/// </summary>
		Unknown = 9999
	}

	/// <summary>
	/// Specifies how the client handles bucket naming restrictions.
	/// </summary>
	[System.Reflection.Obfuscation]
	public enum BucketNaming {
		/// <summary>
		/// Listed from least to most strict naming check; Valid and ValidDNS come after Allowed.
		/// </summary>
		Allowed,
		Valid,
		ValidDNS
	}

	/// <summary>
	/// Specifies whether the meta data is copied from the source object or replaced with the metadata that is provided in the request.
	/// </summary>
	[System.Reflection.Obfuscation]
	public enum MetadataDirective {
		Copy,
		Replace
	}
}
