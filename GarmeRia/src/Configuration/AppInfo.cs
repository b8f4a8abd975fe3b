/*
 * Reports the running program's folder, file name and entry-assembly version to the update
 * library, and gives the do-not-update flag as its launch parameters.
 */
using GarmeRia.Configuration.Helper;
using System;

namespace GarmeRia.Configuration
{
    sealed class AppInfo : com.evralin.AppUpdate.Configuration.IAppInfo
    {
        public string AppLocation { get { return AppHelper.GetAppLocation(); } }
        public string AppFileName { get { return AppHelper.GetAppFileName(); } }
        public string AppParams { get { return ArgsHelper.DoNotUpdateAtStartupArg; } }
        public Version Version { get { return AppHelper.GetCurrentVersion(); } }
    }
}
