/*
 * Code-behind for the rewards tab, whose title comes from its view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALVEBEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardsPage : ContentPage
    {
        public RewardsPage()
        {
            InitializeComponent();
        }
    }
}
