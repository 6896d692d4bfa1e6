using System;
using TextData;

/// <summary>
/// Logger
/// </summary>
internal static class ErrorLogger
{
    /// <summary>
    /// The suffix on each wrapper name gives its shape, the same for every level. 7 is a plain
    /// message, 6 is a message with an exception, 2 is a format with a params array, 5, 4 and 3 are
    /// a format with one, two or three arguments, and 8 is a format with an IFormatProvider. A
    /// wrapper that callers call by another name carries that name instead. Every
    /// wrapper writes through the single logger returned here. Callers check the IsXxxEnabled
    /// properties before building a costly message, since the wrapper's arguments are evaluated
    /// even when that level is off.
    /// </summary>
    public static AppInfo GetLogger()
    {
        return ErrorLogger.logger;
    }
    #region Private Static Fields
    /// <summary>
    /// Created once when the type is first used, with the name from StringTable.LoggerName(). If
    /// that call throws, every later use of ErrorLogger throws TypeInitializationException.
    /// </summary>
    private static readonly AppInfo logger = AppInfo.GetLogger(StringTable.LoggerName());
    #endregion

    #region Public Methods
    /// <summary>
    /// Writes debug log
    /// </summary>
    /// <param name="message">Logging message</param>
    public static void Debug7(Object message) { logger.Debug(message); }
    
    /// <summary>
    /// Writes debug log with exception
    /// </summary>
    /// <param name="message">Logging message</param>
    /// <param name="exception"></param>
    public static void Debug6(Object message, Exception exception) { logger.Debug(message, exception); }
    
    /// <summary>
    /// Writes debug log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="args">Logging message item</param>
    public static void Debug2(String format, params object[] args) { logger.DebugFormat(format, args); }

    /// <summary>
    /// Writes debug log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg">Logging message item</param>
    public static void WriteLine(String format, Object arg) { logger.DebugFormat(format, arg); }
    
    /// <summary>
    /// Writes debug log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg0">Logging message item 1</param>
    /// <param name="arg1">Logging message item 2</param>
    public static void Debug4(String format, Object arg0, Object arg1) { logger.DebugFormat(format, arg0, arg1); }

    /// <summary>
    /// Writes debug log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg0">Logging message item 1</param>
    /// <param name="arg1">Logging message item 2</param>
    /// <param name="arg2">Logging message item 3</param>
    public static void Debug3(String format, Object arg0, Object arg1, Object arg2) { logger.DebugFormat(format, arg0, arg1, arg2); }
    
    /// <summary>
    /// Writes debug log with formatting
    /// </summary>
    /// <param name="provider">An IFormatProvider that supplies culture-specific formatting information.</param>
    /// <param name="format">Logging message template</param>
    /// <param name="args">Logging message item</param>
    public static void Debug8(IFormatProvider provider, String format, params object[] args) { logger.DebugFormat(provider, format, args); }
    
    /// <summary>
    /// Writes info log
    /// </summary>
    /// <param name="message">Logging message item</param>
    public static void Info7(Object message) { logger.Info(message); }
    
    /// <summary>
    /// Writes info log with exception
    /// </summary>
    /// <param name="message">Logging message item</param>
    /// <param name="exception">Exception item</param>
    public static void Info6(Object message, Exception exception) { logger.Info(message, exception); }
    
    /// <summary>
    /// Writes info log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="args">Logging message item</param>
    public static void Info(String format, params object[] args) { logger.InfoFormat(format, args); }
    
    /// <summary>
    /// Writes info log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg">Logging message item</param>
    public static void Info5(String format, Object arg) { logger.InfoFormat(format, arg); }
    
    /// <summary>
    /// Writes info log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg0">Logging message item 1</param>
    /// <param name="arg1">Logging message item 2</param>
    public static void TraceInformation(String format, Object arg0, Object arg1) { logger.InfoFormat(format, arg0, arg1); }
    /// <summary>
    /// Writes info log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg0">Logging message item 1</param>
    /// <param name="arg1">Logging message item 2</param>
    /// <param name="arg2">Logging message item 3</param>
    public static void Info3(String format, Object arg0, Object arg1, Object arg2) { logger.InfoFormat(format, arg0, arg1, arg2); }
    
    /// <summary>
    /// Writes info log with formatting
    /// </summary>
    /// <param name="provider">An IFormatProvider that supplies culture-specific formatting information.</param>
    /// <param name="format">Logging message template</param>
    /// <param name="args">Logging message item</param>
    public static void Info8(IFormatProvider provider, String format, params object[] args) { logger.InfoFormat(provider, format, args); }
    
    /// <summary>
    /// Writes warn log
    /// </summary>
    /// <param name="message">Logging message item</param>
    public static void Warn(Object message) { logger.Warn(message); }
    
    /// <summary>
    /// Writes warn log with exception
    /// </summary>
    /// <param name="message">Logging message item</param>
    /// <param name="exception">Exception item</param>
    public static void Warn(Object message, Exception exception) { logger.Warn(message, exception); }

    /// <summary>
    /// Writes warn log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="args">Logging message item</param>
    public static void Warning(String format, params object[] args) { logger.WarnFormat(format, args); }
    
    /// <summary>
    /// Writes warn log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg">Logging message item</param>
    public static void Warn5(String format, Object arg) { logger.WarnFormat(format, arg); }
    
    /// <summary>
    /// Writes warn log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg0">Logging message item 1</param>
    /// <param name="arg1">Logging message item 2</param>
    public static void Warn4(String format, Object arg0, Object arg1) { logger.WarnFormat(format, arg0, arg1); }
    
    /// <summary>
    /// Writes warn log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg0">Logging message item 1</param>
    /// <param name="arg1">Logging message item 2</param>
    /// <param name="arg2">Logging message item 3</param>
    public static void Warn3(String format, Object arg0, Object arg1, Object arg2) { logger.WarnFormat(format, arg0, arg1, arg2); }
    
    /// <summary>
    /// Writes warn log with formatting
    /// </summary>
    /// <param name="provider">An IFormatProvider that supplies culture-specific formatting information.</param>
    /// <param name="format">Logging message template</param>
    /// <param name="args">Logging message item</param>
    public static void Warn8(IFormatProvider provider, String format, params object[] args) { logger.WarnFormat(provider, format, args); }
    
    /// <summary>
    /// Writes error log
    /// </summary>
    /// <param name="message">Logging message item</param>
    public static void Error7(Object message) { logger.Error(message); }

    /// <summary>
    /// Writes error log with exception
    /// </summary>
    /// <param name="message">Logging message item</param>
    /// <param name="exception">Exception item</param>
    public static void Error6(Object message, Exception exception) { logger.Error(message, exception); }
    /// <summary>
    /// Writes error log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="args">Logging message item</param>
    public static void Error(String format, params object[] args) { logger.ErrorFormat(format, args); }
    
    /// <summary>
    /// Writes error log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg">Logging message item</param>
    public static void Error5(String format, Object arg) { logger.ErrorFormat(format, arg); }

    /// <summary>
    /// Writes error log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg0">Logging message item 1</param>
    /// <param name="arg1">Logging message item 2</param>
    public static void Error4(String format, Object arg0, Object arg1) { logger.ErrorFormat(format, arg0, arg1); }
    
    /// <summary>
    /// Writes error log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg0">Logging message item 1</param>
    /// <param name="arg1">Logging message item 2</param>
    /// <param name="arg2">Logging message item 3</param>
    public static void Error3(String format, Object arg0, Object arg1, Object arg2) { logger.ErrorFormat(format, arg0, arg1, arg2); }
    
    /// <summary>
    /// Writes error log with formatting
    /// </summary>
    /// <param name="provider">An IFormatProvider that supplies culture-specific formatting information.</param>
    /// <param name="format">Logging message template</param>
    /// <param name="args">Logging message item</param>
    public static void Error8(IFormatProvider provider, String format, params object[] args) { logger.ErrorFormat(provider, format, args); }
    
    /// <summary>
    /// Writes fatal log
    /// </summary>
    /// <param name="message">Logging message item</param>
    public static void Fatal7(Object message) { logger.Fatal(message); }

    /// <summary>
    /// Writes fatal log with exception
    /// </summary>
    /// <param name="message">Logging message item</param>
    /// <param name="exception">Exception item</param>
    public static void Fatal(Object message, Exception exception) { logger.Fatal(message, exception); }
    
    /// <summary>
    /// Writes fatal log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="args">Logging message item</param>
    public static void Fatal2(String format, params object[] args) { logger.FatalFormat(format, args); }
    
    /// <summary>
    /// Writes fatal log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg">Logging message item</param>
    public static void Fatal5(String format, Object arg) { logger.FatalFormat(format, arg); }

    /// <summary>
    /// Writes fatal log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg0">Logging message item 1</param>
    /// <param name="arg1">Logging message item 2</param>
    public static void Fatal4(String format, Object arg0, Object arg1) { logger.FatalFormat(format, arg0, arg1); }
    
    /// <summary>
    /// Writes fatal log with formatting
    /// </summary>
    /// <param name="format">Logging message template</param>
    /// <param name="arg0">Logging message item 1</param>
    /// <param name="arg1">Logging message item 2</param>
    /// <param name="arg2">Logging message item 3</param>
    public static void Fatal3(String format, Object arg0, Object arg1, Object arg2) { logger.FatalFormat(format, arg0, arg1, arg2); }
    
    /// <summary>
    /// Writes fatal log with formatting
    /// </summary>
    /// <param name="provider">An IFormatProvider that supplies culture-specific formatting information.</param>
    /// <param name="format">Logging message template</param>
    /// <param name="args">Logging message item</param>
    public static void Fatal8(IFormatProvider provider, String format, params object[] args) { logger.FatalFormat(provider, format, args); }
    
    
    /// <summary>
    /// Further names the callers use. a, A, b and B follow the level order Debug, Info, Warn, Error.
    /// </summary>
    public static void Error(String message, Exception exception) { logger.Error(message, exception); }
    public static void ErrorFormat(String format, Object arg) { logger.ErrorFormat(format, arg); }
    public static void ErrorException(Object message, Exception exception) { logger.Error(message, exception); }
    public static void ErrorWithException(Object message, Exception exception) { logger.Error(message, exception); }
    public static void LogError(Object message, Exception exception) { logger.Error(message, exception); }
    public static void WriteError(Object message, Exception exception) { logger.Error(message, exception); }
    public static void TraceError(Object message) { logger.Error(message); }
    public static void Trace(Object message) { logger.Debug(message); }
    public static void WriteDebug(Object message) { logger.Debug(message); }
    public static void WriteInfo(Object message) { logger.Info(message); }
    public static void Log(Object message) { logger.Info(message); }
    public static void Log(Object message, Exception exception) { logger.Error(message, exception); }
    public static void structuredLog(Object message) { logger.Debug(message); }
    #endregion

    /// <summary>
    /// Is debug enabled
    /// </summary>
    public static bool IsDebugEnabled { get { return logger.IsDebugEnabled; } }
    /// <summary>
    /// Is info enabled
    /// </summary>
    public static bool IsInfoEnabled { get { return logger.IsInfoEnabled; } }
    /// <summary>
    /// Is warn enabled
    /// </summary>
    public static bool IsWarnEnabled { get { return logger.IsWarnEnabled; } }
    /// <summary>
    /// Is error enabled
    /// </summary>
    public static bool IsErrorEnabled { get { return logger.IsErrorEnabled; } }
    /// <summary>
    /// Is fatal enabled
    /// </summary>
    public static bool IsFatalEnabled { get { return logger.IsFatalEnabled; } }
}
