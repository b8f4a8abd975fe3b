/*
 * Error-reporting contract that the updater logs its caught failures through.
 */
using System;

namespace com.evralin.AppUpdate.Configuration
{
    public interface ILogger
    {
        void Error(Exception exception);
        void Error(string message, Exception exception);
    }
}
