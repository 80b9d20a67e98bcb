// Part of the stand-in for the company library's Garretor.Logging: writes each entry to standard error.
using System;
using Microsoft.Extensions.Logging;

namespace Garretor.Logging
{
    public class StandardErrorLogger : ILogger
    {
        private readonly string _category;

        public StandardErrorLogger(string category)
        {
            _category = category;
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            return null;
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return logLevel != LogLevel.None;
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            Console.Error.WriteLine($"{logLevel} {_category}: {formatter(state, exception)}");
        }
    }
}
