/*
 * Turns an exception into a crash report with app and machine details, logs it locally and then
 * sends the report to the service. GetErrorDetails builds a tree of ErrorDetails from the
 * exception and its inner ones by recursion.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using com.evralin.api.dordevo.registration.to.crashreporting;
using GarmeRia.Configuration;
using GarmeRia.Configuration.Helper;
using GarmeRia.Helper;

namespace GarmeRia.Classes.Helper
{
    internal static class CrashReportHelper
    {
        public static void SendCrashReport(Exception exception)
        {
            Log.Instance.Error(exception);
            ServiceMessageManager.SendCrashReport(CreateCrashReport(exception));
        }

        public static CrashReport CreateCrashReport(Exception exception)
        {
            return new CrashReport
            {
                OccurredOn = DateTime.UtcNow,
                Version = AppHelper.GetCurrentVersion().ToString(),
                UserHash = AppSignHelper.Sign.Hash,
                Error = GetErrorDetails(exception),
                Environment = new EnviromentDetails
                {
                    ProcessorCount = Environment.ProcessorCount,
                    OsName = OsInfoHelper.Name,
                    Architecture = Environment.Is64BitOperatingSystem ? "x64" : "x86",
                    UtcOffset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours,
                    Locale = CultureInfo.CurrentUICulture.Name
                }
            };
        }

        private static ErrorDetails GetErrorDetails(Exception exception)
        {
            // Stops the recursion at the end of the InnerException chain.
            if (exception == null)
                return null;

            return new ErrorDetails
            {
                ClassName = exception.GetType().FullName,
                Message = exception.Message,
                InnerError = GetErrorDetails(exception.InnerException),
                InnerErrors = (exception as AggregateException)?.InnerExceptions.Select(GetErrorDetails).ToArray(),
                StackTrace = new StackTrace(exception, true).GetFrames()?.Select(frame => new ErrorStackTraceLineDetails
                {
                    LineNumber = frame.GetFileLineNumber(),
                    ClassName = frame.GetMethod()?.DeclaringType?.FullName,
                    FileName = frame.GetFileName(),
                    MethodName = frame.GetMethod()?.Name
                }).ToArray()
            };
        }
    }
}
