/*
 * Forwards the update library's error reports to an NLog logger given at construction.
 */
using com.evralin.AppUpdate.Configuration;
using NLog;
using System;

namespace GarmeRia.Configuration
{
    public class LoggerAdapter : com.evralin.AppUpdate.Configuration.ILogger
    {
        private readonly Logger _logger;

        public LoggerAdapter(Logger logger)
        {
            // Rejecting null here means the Error methods never need to check _logger.
            if (logger == null) throw new ArgumentNullException("logger");

            _logger = logger;
        }

        public void Error(Exception exception)
        {
            _logger.Error(exception);
        }

        public void Error(string message, Exception exception)
        {
            // Message and exception are joined as one text, message:exception, so the exception is
            // logged as text and not as an exception object.
            _logger.Error(String.Format("{0}:{1}", message, exception));
        }
    }
}
