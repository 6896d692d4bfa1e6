/*
 * Read-only view of a CloudFront distribution, with its domain, origin, state and status text,
 * last-modified time, streaming flag and image, plus a description method.
 */
using System;
using System.Drawing;

namespace TorbeRo.Explorer.Console.CloudFront {
	interface ICloudFrontView {
		string Delivery { get; }
		string DomainName { get; }
		string Comment { get; }
		string Origin { get; }
		string State { get; }
		string Status { get; }
		DateTime LastModified { get; }
		bool IsStreaming { get; }
		Image Image { get; }

		string GetDescription();
	}
}
