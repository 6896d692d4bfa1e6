using System;
using System.Diagnostics;

/// <summary>
/// Defines an object that contains a message and related data.
/// </summary>
public class StatusEventArgs : EventArgs
{
	/// <summary>
	/// Holds whatever object the raiser passes; null when the message-only constructor is used.
	/// </summary>
	private object m_Data;
	/// <summary>
	/// Starts empty so GetMessage returns empty rather than null when no message is set, though a
	/// constructor can still store null.
	/// </summary>
	private string m_Message = string.Empty;

	/// <summary>
	/// Initializes a new instance of the StatusEventArgs class.
	/// </summary>
	/// <param name="message">The message.</param>
	/// <param name="data">The data.</param>
	[DebuggerStepThrough]
	public StatusEventArgs(string message, object data)
	{
		this.m_Data = data;
		this.m_Message = message;
	}

	/// <summary>
	/// Initializes a new instance of the StatusEventArgs class.
	/// </summary>
	/// <param name="message">The message.</param>
	[DebuggerStepThrough]
	public StatusEventArgs(string message)
		: this(message, null)
	{ }

	/// <summary>
	/// Gets the message.
	/// </summary>
	/// <returns>The message.</returns>
	[DebuggerStepThrough]
	public string GetMessage() { return m_Message; }

	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	[DebuggerStepThrough]
	public object GetData() { return m_Data; }
}
