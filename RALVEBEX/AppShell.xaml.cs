/*
 * Picks the start screen: when a saved user.config exists in the app data directory, it loads the
 * stored settings and asks the server for the user's details, then opens the home route or,
 * failing that, the login route.
 */
using RALVEBEX.Common;
using RALVEBEX.Utils;
using RALVEBEX.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RALVEBEX
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
            if (System.IO.File.Exists(FileSystem.AppDataDirectory + "/user.config"))
            {
                StaticConfigs.LoadConfigs();
                CheckValidLogin();
            }
            else
            {
                GoToAsync("//LoginPage");
            }
        }

        public async void CheckValidLogin()
        {
            // Relies on StaticConfigs.LoadConfigs having already filled UserID and AccessToken.
            UserDetailsResponse userDetailsResponse = await RequestServiceManager.SendGetUserDetailsAsync(StaticConfigs.UserID, StaticConfigs.AccessToken);
            bool isValidToken = false;
            // A null response, or any code other than 1, leaves isValidToken false and leads to
            // login.
            if (userDetailsResponse == null)
            {
                isValidToken = false;
            }
            else if (userDetailsResponse.code == 1)
            {
                StaticConfigs.UserDetails = userDetailsResponse.data;
                isValidToken = true;
            }
            if (isValidToken)
            {
                await GoToAsync("//HomePage");
            }
            else
            {
                DependenciesManager.ShowToast("Invalid login credentials, please re-login.");
                await GoToAsync("//LoginPage");
            }
        }
    }
}
