using System;
using System.ComponentModel;

namespace TorbeRo.Client.Log
{
	/// <summary>
	/// One request of an access log: a bucket's, a distribution's or a streaming distribution's.
	/// </summary>
	public abstract class BaseLogRecord
	{
		/// <summary>
		/// When the request was made, in local time.
		/// </summary>
		public abstract DateTime Time { get; }

		/// <summary>
		/// The time under the name the log view filters its rows by.
		/// </summary>
		[Browsable(false)]
		public DateTime LogTime
		{
			get { return Time; }
		}
	}
}
