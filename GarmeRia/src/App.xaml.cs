using System;
using System.Windows;
using GarmeRia.Classes.Helper;

namespace GarmeRia
{
    public partial class App
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // An exception that nothing handles is sent as a crash report before the program ends.
            AppDomain.CurrentDomain.UnhandledException += (s, args) => CrashReportHelper.SendCrashReport(args.ExceptionObject as Exception);

            var mainWindow = new GarmeRia.MainWindow(e.Args);
            MainWindow = mainWindow;
            mainWindow.Start();
        }
    }
}
