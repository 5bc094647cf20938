/*
 * Code-behind for the login page: the entries and the Login button are bound to LoginViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALVEBEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }
    }
}
