using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using GarmeRia.Properties;

namespace GarmeRia.Classes
{
    /// <summary>
    /// Image control that can render animated GIF
    /// </summary>
    public class AnimatedGIFControl : System.Windows.Controls.Image
    {
        // Method for animation
        public delegate void FrameUpdatedEventHandler();

        // Source of bitmap image.
        private Bitmap _bitmap;
        // Source of image for animation
        private BitmapSource _bitmapSource;

        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);

        // When control is initialized, bind events:
        // set the source when control is loaded, stop animation when unloaded
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            Loaded += AnimatedGIFControl_Loaded;
            Unloaded += AnimatedGIFControl_Unloaded;
        }
        void AnimatedGIFControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Each read of the resource makes a new bitmap, so it is read once and the one from an
            // earlier load is disposed.
            var waiting = GarmeRia.Properties.Resources.waiting;
            if (waiting != null)
            {
                _bitmap?.Dispose();
                _bitmap = waiting;
                // The control takes the image's pixel size.
                Width = _bitmap.Width;
                Height = _bitmap.Height;

                // Shows the first frame; frames advance only after StartAnimate.
                _bitmapSource = GetBitmapSource();
                Source = _bitmapSource;
            }
        }
        void AnimatedGIFControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unhooks from ImageAnimator so no frame callbacks arrive for an unloaded control.
            StopAnimate();
        }

        // Start animation
        public void StartAnimate()
        {
            ImageAnimator.Animate(_bitmap, OnFrameChanged);
        }

        // Stop animation
        public void StopAnimate()
        {
            ImageAnimator.StopAnimate(_bitmap, OnFrameChanged);
        }

        // Event handler for the frame changed
        // Important !!! 
        // - Must use BeginInvoke ! If use Invoke, the main thread will be locked, because
        // - main thread is locked in the Animate method until OnFrameChanged return.
        private void OnFrameChanged(object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
              new FrameUpdatedEventHandler(FrameUpdatedCallback)
            );
        }

        // The method to be called every time the frame changes.
        // Don't forget to call ImageAnimator.UpdateFrames() to prepare 
        // next frame.
        // 
        // Note:
        // - we create new instance of BitmapSource frame here to ensure that 
        // - the Image control will be updated.
        private void FrameUpdatedCallback()
        {
            // Moves the bitmap to the frame that is due before it is copied.
            ImageAnimator.UpdateFrames();
            if (_bitmapSource != null)
            {
                _bitmapSource.Freeze();
            }

            _bitmapSource = GetBitmapSource();

            Source = _bitmapSource;
            InvalidateVisual();
        }

        // Convert System.Drawing.Bitmap to System.Windows.Media.Imaging.BitmapSource
        private BitmapSource GetBitmapSource()
        {
            // http://msdn.microsoft.com/ru-ru/library/system.windows.interop.imaging.createbitmapsourcefromhbitmap.aspx
            IntPtr handle = IntPtr.Zero;

            try
            {
                // GetHbitmap makes a GDI copy that WPF does not own; the finally block deletes it
                // even when conversion throws, so frames do not leak GDI handles.
                handle = _bitmap.GetHbitmap();
                _bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
                    handle, IntPtr.Zero, Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                if (handle != IntPtr.Zero)
                {
                    DeleteObject(handle);
                }
            }

            return _bitmapSource;
        }
    }
}
