/*
 * Code-behind for the profile tab, whose title comes from its view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALVEBEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MePage : ContentPage
    {
        public MePage()
        {
            InitializeComponent();
        }
    }
}
