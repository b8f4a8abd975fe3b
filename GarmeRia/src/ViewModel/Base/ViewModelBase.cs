/*
 * Base for view models that raise PropertyChanged; subclasses pass the changed property's name to
 * OnPropertyChanged.
 */
using System.ComponentModel;

namespace GarmeRia.ViewModel.Base
{
    abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
