/*
 * Screen model that only sets the page title to My profile.
 */
namespace RALVEBEX.ViewModels
{
    public class MeViewModel : BaseViewModel
    {
        public MeViewModel()
        {
            Title = "My profile";
        }
    }
}
