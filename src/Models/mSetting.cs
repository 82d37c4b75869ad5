/*
 * Bindable model that so far contains only the PropertyChanged event and the method that raises
 * it; it has no data properties.
 */
using static MivaRio.AppGlobals;
using System.ComponentModel;

namespace MivaRio.Models
{
    public class mSetting : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public mSetting()
        {

        }
    }
}
