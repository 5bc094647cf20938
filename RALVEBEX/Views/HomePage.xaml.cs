/*
 * Code-behind for the home page: the toolbar logout item and the chat button are wired to these
 * handlers in XAML, and logout goes through a confirmation alert before the shared logout runs.
 */
using System;
using RALVEBEX.Common;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALVEBEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();
        }

        void OnLogoutClicked(object sender, EventArgs e)
        {
            RequestLogout();
        }

        async void OnExploreClicked(object sender, EventArgs e)
        {
            await Browser.OpenAsync("https://discord.example/invite");
        }

        /// <summary>
        /// The alert is shown on the application's main page rather than this page, and logout runs
        /// only when the user picks Yes; Cancel leaves everything unchanged.
        /// </summary>
        async void RequestLogout()
        {
            if (await Application.Current.MainPage.DisplayAlert("Blockman GO Tools", "Are you sure to log out?", "Yes", "Cancel"))
            {
                StaticConfigs.Logout();
            }
        }
    }
}
