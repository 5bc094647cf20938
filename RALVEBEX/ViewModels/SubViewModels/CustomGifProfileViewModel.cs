/*
 * Screen model that only sets the page title to Custom GIF Profile.
 */
namespace RALVEBEX.ViewModels.SubViewModels
{
    public class CustomGifProfileViewModel : BaseViewModel
    {
        public CustomGifProfileViewModel()
        {
            Title = "Custom GIF Profile";
        }
    }
}
