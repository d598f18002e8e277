/*
 * Builds log4net loggers and sets up one file appender the first time any logger is requested;
 * later calls only return a logger for the given type.
 */
using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace MyHRDAL
{
    /// <summary>
    /// 日志：log4net 写入程序目录下 Log/HrBLL.log。
    /// </summary>
    public static class LogRecord
    {
        private static readonly object _lock = new object();
        private static bool _configured;

        public static ILog CreateLogger(Type type)
        {
            lock (_lock)
            {
                // The flag is read and set under the lock, so concurrent first calls configure
                // logging once, on the repository of the first caller's assembly.
                if (!_configured)
                {
                    var repository = LogManager.GetRepository(type.Assembly);
                    var layout = new PatternLayout("%date %-5level %logger - %message%newline");
                    layout.ActivateOptions();
                    // MinimalLock holds the file only while it writes an event, so other processes
                    // can write to the same file between events.
                    var appender = new FileAppender
                    {
                        File = Path.Combine(AppContext.BaseDirectory, "Log", "HrBLL.log"),
                        AppendToFile = true,
                        Layout = layout,
                        LockingModel = new FileAppender.MinimalLock()
                    };
                    appender.ActivateOptions();
                    BasicConfigurator.Configure(repository, appender);
                    _configured = true;
                }
            }
            return LogManager.GetLogger(type);
        }
    }
}
