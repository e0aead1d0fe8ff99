using log4net;
using System;

namespace Microsoft.Extensions.Logging.Log4Net
{
    /// <summary>
    /// Writes each entry to a log4net logger at the matching level.
    /// </summary>
    public class SDKLogger : ISDKLogger
    {
        private readonly ILog log;

        public SDKLogger(ILog log)
        {
            this.log = log;
        }

        public IDisposable BeginScope<TState>(TState state) => null;

        public bool IsEnabled(LogLevel logLevel)
        {
            switch (logLevel)
            {
                case LogLevel.Trace:
                case LogLevel.Debug:
                    return log.IsDebugEnabled;
                case LogLevel.Information:
                    return log.IsInfoEnabled;
                case LogLevel.Warning:
                    return log.IsWarnEnabled;
                case LogLevel.Error:
                    return log.IsErrorEnabled;
                case LogLevel.Critical:
                    return log.IsFatalEnabled;
                default:
                    return false;
            }
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            if (!IsEnabled(logLevel))
                return;

            var message = formatter != null ? formatter(state, exception) : state?.ToString();
            switch (logLevel)
            {
                case LogLevel.Trace:
                case LogLevel.Debug:
                    log.Debug(message, exception);
                    break;
                case LogLevel.Information:
                    log.Info(message, exception);
                    break;
                case LogLevel.Warning:
                    log.Warn(message, exception);
                    break;
                case LogLevel.Error:
                    log.Error(message, exception);
                    break;
                default:
                    log.Fatal(message, exception);
                    break;
            }
        }
    }

    /// <summary>
    /// A logger named after the class T that receives it.
    /// </summary>
    public class SDKLogger<T> : SDKLogger, ILogger<T>
    {
        public SDKLogger(Log4NetLoggerProvider provider) : base(provider.GetLog(typeof(T).FullName))
        {
        }
    }
}
