/*
 * Waiting window whose animation starts only once its content has first rendered.
 */
namespace GarmeRia.View.Waiting
{
    public partial class WaitingWindow
    {
        public WaitingWindow()
        {
            InitializeComponent();
        }

        private void Window_ContentRendered(object sender, System.EventArgs e)
        {
            WaitingGif.StartAnimate();
        }
    }
}
