/*
 * Handles the Apply tap on the introduction screen. It refuses blank editor text and joins the
 * editor's lines with a backslash-n pair. The result is sent as the details field, using the
 * stored user ID and access token. It then caches the returned user details or shows a toast
 * matching the response code.
 */
using RALVEBEX.Common;
using RALVEBEX.Utils;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALVEBEX.Views.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomIntroductionPage : ContentPage
    {
        public CustomIntroductionPage()
        {
            InitializeComponent();
        }

        private async void OnApplyButtonClicked(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(IntroductionEditor.Text))
            {
                DependenciesManager.ShowToast("Please fill the field!");
                return;
            }

            // Line breaks are sent as a two-character backslash-n pair rather than a newline, so
            // "Hi\nThere" is sent as Hi\nThere written out literally.
            string[] details = IntroductionEditor.Text.Split('\n');
            string returnedDetails = null;
            foreach (string item in details)
            {
                if (returnedDetails == null)
                    returnedDetails = item;
                else
                    returnedDetails += "\\n" + item;

            }

            UserDetailsResponse userDetailsResponse = await RequestServiceManager.SendEditUserInfo(StaticConfigs.UserID,StaticConfigs.AccessToken, ("details", returnedDetails));

            // A null response has no code, so it is reported as code -1.
            if(userDetailsResponse == null)
            {
                DependenciesManager.ShowToast("Unknown code -1; Please contact your administrator.");
                return;
            }

            if (userDetailsResponse.code == 7020)
            {
                DependenciesManager.ShowToast("The introduction may have sensitive words!");
                return;
            }

            // Only code 1 replaces the cached user details with the returned data.
            if(userDetailsResponse.code == 1)
            {
                StaticConfigs.UserDetails = userDetailsResponse.data;
                DependenciesManager.ShowToast("Success!");
            }
            else
            {
                DependenciesManager.ShowToast("Unknown code " + userDetailsResponse.code + "; Please contact your administrator.");
            }
        }
    }
}
