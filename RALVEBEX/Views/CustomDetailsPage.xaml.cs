/*
 * Code-behind for a menu page whose three XAML-wired button handlers each push a newly created
 * editing page onto the navigation stack.
 */
using System;
using Xamarin.Forms;
using RALVEBEX.ViewModels;
using RALVEBEX.Models;
using RALVEBEX.Services;
using Xamarin.Forms.Xaml;
using RALVEBEX.Views.SubViews;

namespace RALVEBEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomDetailsPage : ContentPage
    {
        public CustomDetailsPage()
        {
            InitializeComponent();
        }

        void OnCustomAgeButtonClicked(object sender, EventArgs e)
        {
            // Each tap builds a new page instance, and the push is not awaited, so the handler
            // returns before navigation finishes.
            Navigation.PushAsync(new CustomAgePage());
        }
        void OnCustomIntroButtonClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CustomIntroductionPage());
        }
        void OnCustomGIFButtonClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CustomGifProfilePage());
        }

    }
}
