/*
 * Exposes a login command that navigates to the home page without checking any credentials.
 */
using Xamarin.Forms;

namespace RALVEBEX.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        public Command LoginCommand { get;}
        public LoginViewModel()
        {
            LoginCommand = new Command(OnLoginClicked);
        }

        private async void OnLoginClicked(object obj)
        {
            // The leading double slash makes this an absolute Shell route.
            await Shell.Current.GoToAsync($"//{nameof(RALVEBEX.Views.HomePage)}");
        }
    }
}
