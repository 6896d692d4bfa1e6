/*
 * Sends every log call in the program through one shared log4net logger, so callers need no logger
 * of their own. The logger is looked up by name once, when the class is initialized. Each method
 * passes its arguments unchanged to the matching ILog member at one of five levels: Debug, Info,
 * Warn, Error and Fatal. Whether a message is written, and where, depends on log4net's
 * configuration for that logger.
 */
using System;
using log4net;
using Resources2;

static class LogFacade
{
    /// <summary>
    /// log4net returns the same logger for the same name, so all calls share its level and
    /// appenders. If the name lookup throws, the type initializer fails and every later call into
    /// this class throws TypeInitializationException.
    /// </summary>
    private static readonly ILog Logger = LogManager.GetLogger(StringTable.GetString267());

    public static void Debug(object message)
    {
        // The message is an object; log4net turns it into text only when Debug is enabled.
        Logger.Debug(message);
    }

    public static void Debug(object message, Exception exception)
    {
        // The exception is passed separately so the appenders can write its details after the
        // message.
        Logger.Debug(message, exception);
    }

    /// <summary>
    /// The names follow one pattern at every level: Xxx takes a plain object, with or without an
    /// exception, and XxxFormat takes a format with a params array, with one to three fixed
    /// arguments, or with a format provider.
    /// </summary>
    public static void DebugFormat(string format, params object[] args)
    {
        Logger.DebugFormat(format, args);
    }

    /// <summary>
    /// The one- to three-argument overloads let callers skip building a params array on each call.
    /// </summary>
    public static void DebugFormat(string format, object arg0)
    {
        Logger.DebugFormat(format, arg0);
    }

    public static void DebugFormat(string format, object arg0, object arg1)
    {
        Logger.DebugFormat(format, arg0, arg1);
    }

    public static void DebugFormat(string format, object arg0, object arg1, object arg2)
    {
        Logger.DebugFormat(format, arg0, arg1, arg2);
    }


    /// <summary>
    /// The provider controls culture formatting; with CultureInfo.InvariantCulture, "{0:N2}" with
    /// 1234.5 gives "1,234.50" whatever the thread culture is.
    /// </summary>
    public static void DebugFormat(IFormatProvider formatter, string format, params object[] args)
    {
        Logger.DebugFormat(formatter, format, args);
    }

    /// <summary>
    /// Reads the logger's current level on each call, so changes to the configuration at runtime
    /// are seen. Check it first when building the message is costly.
    /// </summary>
    public static bool IsDebugEnabled() => Logger.IsDebugEnabled;


    /// <summary>
    /// The Info overloads mirror the Debug ones exactly and differ only in the level they log at.
    /// </summary>
    public static void Info(object message)
    {
        Logger.Info(message);
    }

    public static void Info(object message, Exception exception)
    {
        Logger.Info(message, exception);
    }

    public static void InfoFormat(string format, params object[] args)
    {
        Logger.InfoFormat(format, args);
    }

    public static void InfoFormat(string format, object arg0)
    {
        Logger.InfoFormat(format, arg0);
    }

    public static void InfoFormat(string format, object arg0, object arg1)
    {
        Logger.InfoFormat(format, arg0, arg1);
    }

    public static void InfoFormat(string format, object arg0, object arg1, object arg2)
    {
        Logger.InfoFormat(format, arg0, arg1, arg2);
    }

    public static void InfoFormat(IFormatProvider formatter, string format, params object[] args)
    {
        Logger.InfoFormat(formatter, format, args);
    }

    /// <summary>
    /// Callers use this the same way as IsDebugEnabled, to skip building Info messages that would
    /// be dropped.
    /// </summary>
    public static bool IsInfoEnabled() => Logger.IsInfoEnabled;


    /// <summary>
    /// The Warn overloads follow the same pattern at the Warn level.
    /// </summary>
    public static void Warn(object message)
    {
        Logger.Warn(message);
    }

    public static void Warn(object message, Exception exception)
    {
        Logger.Warn(message, exception);
    }

    public static void WarnFormat(string format, params object[] args)
    {
        Logger.WarnFormat(format, args);
    }

    public static void WarnFormat(string format, object arg0)
    {
        Logger.WarnFormat(format, arg0);
    }

    public static void WarnFormat(string format, object arg0, object arg1)
    {
        Logger.WarnFormat(format, arg0, arg1);
    }

    public static void WarnFormat(string format, object arg0, object arg1, object arg2)
    {
        Logger.WarnFormat(format, arg0, arg1, arg2);
    }

    public static void WarnFormat(IFormatProvider formatter, string format, params object[] args)
    {
        Logger.WarnFormat(formatter, format, args);
    }

    public static bool IsWarnEnabled() => Logger.IsWarnEnabled;


    /// <summary>
    /// The Error overloads follow the same pattern at the Error level.
    /// </summary>
    public static void Error(object message)
    {
        Logger.Error(message);
    }

    /// <summary>
    /// This is the usual overload in catch blocks, so the exception's details are kept with the
    /// message.
    /// </summary>
    public static void Error(object message, Exception exception)
    {
        Logger.Error(message, exception);
    }

    public static void ErrorFormat(string format, params object[] args)
    {
        Logger.ErrorFormat(format, args);
    }

    public static void ErrorFormat(string format, object arg0)
    {
        Logger.ErrorFormat(format, arg0);
    }

    public static void ErrorFormat(string format, object arg0, object arg1)
    {
        Logger.ErrorFormat(format, arg0, arg1);
    }

    public static void ErrorFormat(string format, object arg0, object arg1, object arg2)
    {
        Logger.ErrorFormat(format, arg0, arg1, arg2);
    }

    public static void ErrorFormat(IFormatProvider formatter, string format, params object[] args)
    {
        Logger.ErrorFormat(formatter, format, args);
    }

    public static bool IsErrorEnabled() => Logger.IsErrorEnabled;


    /// <summary>
    /// Fatal is the highest of the five levels, so it is filtered out only when the configured
    /// threshold is above Fatal or logging is off.
    /// </summary>
    public static void Fatal(object message)
    {
        Logger.Fatal(message);
    }

    public static void Fatal(object message, Exception exception)
    {
        Logger.Fatal(message, exception);
    }

    public static void FatalFormat(string format, params object[] args)
    {
        Logger.FatalFormat(format, args);
    }

    public static void FatalFormat(string format, object arg0)
    {
        Logger.FatalFormat(format, arg0);
    }

    public static void FatalFormat(string format, object arg0, object arg1)
    {
        Logger.FatalFormat(format, arg0, arg1);
    }

    public static void FatalFormat(string format, object arg0, object arg1, object arg2)
    {
        Logger.FatalFormat(format, arg0, arg1, arg2);
    }

    public static void FatalFormat(IFormatProvider formatter, string format, params object[] args)
    {
        Logger.FatalFormat(formatter, format, args);
    }

    /// <summary>
    /// Like the other checks, this reads the level fresh on each call rather than caching it.
    /// </summary>
    public static bool IsFatalEnabled() => Logger.IsFatalEnabled;

}
