/*
 * The application: its shared resources come from App.xaml, and its main page is the Shell.
 */
using Xamarin.Forms;

namespace RALVEBEX
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            MainPage = new AppShell();
        }
    }
}
