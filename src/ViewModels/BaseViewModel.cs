using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MivaRio.ViewModels
{
    /// <summary>
    /// Base of the screens' view models: a page title and change notification for bindings.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        string title = string.Empty;
        public string Title
        {
            get { return title; }
            set { title = value; OnPropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
