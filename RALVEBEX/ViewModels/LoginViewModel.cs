/*
 * Exposes a login command that stores and saves the typed user ID and access token, then navigates
 * to the home page without checking them.
 */
using RALVEBEX.Common;
using Xamarin.Forms;

namespace RALVEBEX.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        public Command LoginCommand { get;}
        public string UserID { get; set; }
        public string AccessToken { get; set; }
        public LoginViewModel()
        {
            LoginCommand = new Command(OnLoginClicked);
        }

        private async void OnLoginClicked(object obj)
        {
            StaticConfigs.UserID = UserID;
            StaticConfigs.AccessToken = AccessToken;
            StaticConfigs.SaveConfigs();
            // The leading double slash makes this an absolute Shell route.
            await Shell.Current.GoToAsync($"//{nameof(RALVEBEX.Views.HomePage)}");
        }
    }
}
