/*
 * Holds update progress for binding: a text plus a minimum, maximum and value. Each raises a
 * change notification only when it actually changes. Numeric changes smaller than 0.01 are
 * ignored, and progress starts at 0 in a range of 0 to 100.
 */
using System;
using com.evralin.AppUpdate;
using GarmeRia.ViewModel.Base;

namespace GarmeRia.ViewModel.Update
{
    sealed class UpdateProgressViewModel : ViewModelBase
    {
        #region Constants and Fields

        private const double Epsilon = 0.01;
        private double _maximum;

        private double _minimum;
        private string _text;
        private double _value;

        #endregion

        public UpdateProgressViewModel()
        {
            SetProgress(0, 0, 100);
        }

        #region Properties

        public string Text { get { return _text; } set { if (_text == value) return; _text = value; OnPropertyChanged("Text"); } }

        public string LogoPath { get { return "/Mar_Desktop_Icon-01-256x256.ico"; } }

        /// <summary>
        /// With Epsilon 0.01, moving Maximum from 100 to 100.005 raises nothing and keeps 100.
        /// </summary>
        public double Maximum { get { return _maximum; } private set { if (Math.Abs(_maximum - value) < Epsilon) return; _maximum = value; OnPropertyChanged("Maximum"); } }

        public double Minimum { get { return _minimum; } private set { if (Math.Abs(_minimum - value) < Epsilon) return; _minimum = value; OnPropertyChanged("Minimum"); } }

        public double Value { get { return _value; } private set { if (Math.Abs(_value - value) < Epsilon) return; _value = value; OnPropertyChanged("Value"); } }

        #endregion

        public void SetProgress(ProgressInfo info)
        {
            if (info == null) throw new ArgumentNullException("info");

            // The library's progress info is unpacked into value, minimum and maximum.
            SetProgress(info.Value, info.Minimum, info.Maximum);
        }

        public void SetProgress(double value, double minimum, double maximum)
        {
            // The bounds are set before the value, so listeners see the new range when Value
            // changes.
            Minimum = minimum;
            Maximum = maximum;
            Value = value;
        }
    }
}
