/*
 * Screen model that only sets the page title to Home.
 */
namespace RALVEBEX.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {
        public HomeViewModel()
        {
            Title = "Home";
        }
    }
}
