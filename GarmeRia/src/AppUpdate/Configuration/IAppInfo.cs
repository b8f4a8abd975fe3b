using System;

namespace com.evralin.AppUpdate.Configuration
{
    /// <summary>
    /// The application that the updater replaces and starts again.
    /// </summary>
    public interface IAppInfo
    {
        string AppLocation { get; }
        string AppFileName { get; }
        string AppParams { get; }
        Version Version { get; }
    }
}
