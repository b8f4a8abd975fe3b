/*
 * Holds one shared mirror address, created on first access to Instance. Setting Url checks the
 * value with UrlBuilder and, if it passes, derives NavigateUri by adding this device's hash as a
 * query parameter. A value that fails the check clears both properties. Change notifications for
 * both follow each actual change.
 */
using GarmeRia.Helper;
using System;
using System.ComponentModel;

namespace GarmeRia.Classes
{
    internal class Mirror : INotifyPropertyChanged
    {
        private static Mirror _instance;
        private string _url;

        private Mirror()
        {
        }

        public string Url
        {
            get => _url;
            set
            {
                // Assigning the current value returns early, so no notifications fire.
                if (_url == value)
                    return;

                if (UrlBuilder.IsCorrectUrl(value))
                {
                    _url = value;
                    // Joins with '&' when a query already exists, otherwise starts one with '?'.
                    NavigateUri = _url.Contains("?")
                        ? new Uri($"{_url}&mirrordevicehash={AppSignHelper.Sign.Hash}")
                        : new Uri($"{_url}?mirrordevicehash={AppSignHelper.Sign.Hash}");
                }
                else
                {
                    _url = null;
                    NavigateUri = null;
                }

                OnPropertyChanged(nameof(Url));
                OnPropertyChanged(nameof(NavigateUri));
            }
        }

        public string UpdateUrl { get; set; }

        public Uri NavigateUri { get; private set; }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public static Mirror Instance => _instance ?? (_instance = new Mirror());
    }
}
