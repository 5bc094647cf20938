/*
 * Screen model that only sets the page title to Custom Details.
 */
namespace RALVEBEX.ViewModels
{
    public class CustomDetailsViewModel: BaseViewModel
    {
        public CustomDetailsViewModel()
        {
            Title = "Custom Details";
        }
    }
}
