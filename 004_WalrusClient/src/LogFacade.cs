using System;
using log4net;
using Resources2;

/// <summary>
/// All helpers write through one shared log4net logger, so the levels and appenders set up for the
/// name returned by StringTable.GetString267 govern every message sent here.
/// </summary>
static class LogFacade
{
    /// <summary>
    /// Resolved once, when the type is first used; a logger configured after that point still takes
    /// effect, because log4net reads levels on each call.
    /// </summary>
    private static readonly ILog Logger = LogManager.GetLogger(StringTable.GetString267());

    public static void Debug7(object message)
    {
        Logger.Debug(message);
    }

    /// <summary>
    /// The exception goes to log4net separately from the message, so appenders can render its stack
    /// trace.
    /// </summary>
    public static void Debug6(object message, Exception exception)
    {
        Logger.Debug(message, exception);
    }

    /// <summary>
    /// The suffix numbers follow one pattern at every level: 7 takes a plain object, 6 adds an
    /// exception, 2 takes a params array, 5, 4 and 3 take fixed arguments, and 8 takes a format
    /// provider.
    /// </summary>
    public static void Debug2(string format, params object[] args)
    {
        Logger.DebugFormat(format, args);
    }

    /// <summary>
    /// The fixed-argument forms avoid allocating a params array on each call.
    /// </summary>
    public static void Debug5(string format, object arg0)
    {
        Logger.DebugFormat(format, arg0);
    }

    public static void Debug4(string format, object arg0, object arg1)
    {
        Logger.DebugFormat(format, arg0, arg1);
    }

    public static void Debug3(string format, object arg0, object arg1, object arg2)
    {
        Logger.DebugFormat(format, arg0, arg1, arg2);
    }


    /// <summary>
    /// Use this form when culture-specific formatting of numbers or dates matters; the forms
    /// without a provider leave culture handling to log4net.
    /// </summary>
    public static void Debug8(IFormatProvider formatter, string format, params object[] args)
    {
        Logger.DebugFormat(formatter, format, args);
    }

    /// <summary>
    /// Check this before building an expensive message so the work is skipped when debug output is
    /// off; the other Is*Enabled methods serve the same purpose for their levels.
    /// </summary>
    public static bool IsDebugEnabled() => Logger.IsDebugEnabled;


    public static void Info7(object message)
    {
        Logger.Info(message);
    }

    public static void Info6(object message, Exception exception)
    {
        Logger.Info(message, exception);
    }

    public static void Info2(string format, params object[] args)
    {
        Logger.InfoFormat(format, args);
    }

    public static void Info5(string format, object arg0)
    {
        Logger.InfoFormat(format, arg0);
    }

    public static void Info4(string format, object arg0, object arg1)
    {
        Logger.InfoFormat(format, arg0, arg1);
    }

    public static void Info3(string format, object arg0, object arg1, object arg2)
    {
        Logger.InfoFormat(format, arg0, arg1, arg2);
    }

    public static void Info8(IFormatProvider formatter, string format, params object[] args)
    {
        Logger.InfoFormat(formatter, format, args);
    }

    public static bool IsInfoEnabled() => Logger.IsInfoEnabled;


    public static void Warn7(object message)
    {
        Logger.Warn(message);
    }

    public static void Warn6(object message, Exception exception)
    {
        Logger.Warn(message, exception);
    }

    public static void Warn2(string format, params object[] args)
    {
        Logger.WarnFormat(format, args);
    }

    public static void Warn5(string format, object arg0)
    {
        Logger.WarnFormat(format, arg0);
    }

    public static void Warn4(string format, object arg0, object arg1)
    {
        Logger.WarnFormat(format, arg0, arg1);
    }

    public static void Warn3(string format, object arg0, object arg1, object arg2)
    {
        Logger.WarnFormat(format, arg0, arg1, arg2);
    }

    public static void Warn8(IFormatProvider formatter, string format, params object[] args)
    {
        Logger.WarnFormat(formatter, format, args);
    }

    public static bool IsWarnEnabled() => Logger.IsWarnEnabled;


    public static void Error7(object message)
    {
        Logger.Error(message);
    }

    public static void Error6(object message, Exception exception)
    {
        Logger.Error(message, exception);
    }

    public static void Error2(string format, params object[] args)
    {
        Logger.ErrorFormat(format, args);
    }

    public static void Error5(string format, object arg0)
    {
        Logger.ErrorFormat(format, arg0);
    }

    public static void Error4(string format, object arg0, object arg1)
    {
        Logger.ErrorFormat(format, arg0, arg1);
    }

    public static void Error3(string format, object arg0, object arg1, object arg2)
    {
        Logger.ErrorFormat(format, arg0, arg1, arg2);
    }

    public static void Error8(IFormatProvider formatter, string format, params object[] args)
    {
        Logger.ErrorFormat(formatter, format, args);
    }

    public static bool IsErrorEnabled() => Logger.IsErrorEnabled;


    public static void Fatal7(object message)
    {
        Logger.Fatal(message);
    }

    public static void Fatal6(object message, Exception exception)
    {
        Logger.Fatal(message, exception);
    }

    public static void Fatal2(string format, params object[] args)
    {
        Logger.FatalFormat(format, args);
    }

    public static void Fatal5(string format, object arg0)
    {
        Logger.FatalFormat(format, arg0);
    }

    public static void Fatal4(string format, object arg0, object arg1)
    {
        Logger.FatalFormat(format, arg0, arg1);
    }

    public static void Fatal3(string format, object arg0, object arg1, object arg2)
    {
        Logger.FatalFormat(format, arg0, arg1, arg2);
    }

    public static void Fatal8(IFormatProvider formatter, string format, params object[] args)
    {
        Logger.FatalFormat(formatter, format, args);
    }

    public static bool IsFatalEnabled() => Logger.IsFatalEnabled;

}
