/*
 * Shows a modal progress window while Updater runs on a pool thread, and closes the window when
 * the update task ends.
 */
using System;
using System.Threading.Tasks;
using com.evralin.AppUpdate;
using GarmeRia.Configuration;
using GarmeRia.ViewModel.Update;

namespace GarmeRia.View.Update
{
    public partial class UpdateWindow
    {
        private readonly UpdateProgressViewModel _viewModel = new UpdateProgressViewModel { Text = Properties.Resources.AppUpdateCheck };

        public UpdateWindow()
        {
            InitializeComponent();
            DataContext = _viewModel;
        }

        /// <summary>
        /// Runs the updater while the window shows its progress; true when a new version was put in
        /// place and started.
        /// </summary>
        public static bool RunUpdate()
        {
            var window = new UpdateWindow();
            var updater = new Updater(new FeedSource(), new AppInfo(), new LoggerAdapter(Log.Instance));
            // Progress<T> is created on the calling thread and posts each report back to that
            // thread's context, so SetProgress runs there.
            var progress = new Progress<ProgressInfo>(window._viewModel.SetProgress);
            var updated = false;

            // ShowDialog blocks until the continuation closes the window. The task's write to
            // updated happens before that, so the flag is final when it is read below.
            Task.Run(() => updated = updater.Update(progress))
                .ContinueWith(t => window.Dispatcher.BeginInvoke(new Action(window.Close)));
            window.ShowDialog();

            if (updated)
                updater.Restart();

            return updated;
        }
    }
}
