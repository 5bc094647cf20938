/*
 * Base of the screen models: holds the page title and tells bound views when it changes.
 */
using System.ComponentModel;

namespace RALVEBEX.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        string title;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Title)));
            }
        }
    }
}
