using log4net;
using log4net.Config;
using log4net.Repository;
using System;
using System.IO;
using System.Reflection;

namespace Microsoft.Extensions.Logging.Log4Net
{
    /// <summary>
    /// Configures log4net from the given file (relative paths are read from the program folder)
    /// and hands out loggers; a logger asked for with no category is named after the application.
    /// </summary>
    public class Log4NetLoggerProvider : ILoggerProvider
    {
        private readonly ILoggerRepository repository;
        private readonly string applicationName;

        public Log4NetLoggerProvider(string configFile, string applicationName)
        {
            this.applicationName = applicationName;
            repository = LogManager.GetRepository(Assembly.GetEntryAssembly() ?? typeof(Log4NetLoggerProvider).Assembly);
            var path = Path.IsPathRooted(configFile) ? configFile : Path.Combine(AppContext.BaseDirectory, configFile);
            XmlConfigurator.Configure(repository, new FileInfo(path));
        }

        public ISDKLogger CreateLogger(string categoryName)
        {
            return new SDKLogger(GetLog(categoryName));
        }

        ILogger ILoggerProvider.CreateLogger(string categoryName) => CreateLogger(categoryName);

        public ILog GetLog(string name)
        {
            return LogManager.GetLogger(repository.Name, string.IsNullOrEmpty(name) ? applicationName ?? "" : name);
        }

        public void Dispose()
        {
        }
    }
}
