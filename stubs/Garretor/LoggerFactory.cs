// Stand-in for the company library's Garretor.Logging.LoggerFactory: loggers that write to standard error.
using Microsoft.Extensions.Logging;

namespace Garretor.Logging
{
    public class LoggerFactory : ILoggerFactory
    {
        public static LoggerFactory Instance { get; } = new LoggerFactory();

        public ILogger CreateLogger(string categoryName)
        {
            return new StandardErrorLogger(categoryName);
        }

        public void AddProvider(ILoggerProvider provider)
        {
        }

        public void Dispose()
        {
        }
    }
}
