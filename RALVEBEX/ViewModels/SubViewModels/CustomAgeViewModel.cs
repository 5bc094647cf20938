/*
 * Screen model that only sets the page title to Custom Age.
 */
namespace RALVEBEX.ViewModels.SubViewModels
{
    public class CustomAgeViewModel : BaseViewModel
    {
        public CustomAgeViewModel()
        {
            Title = "Custom Age";
        }
    }
}
