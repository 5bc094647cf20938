/*
 * Screen model that supplies the Custom Introduction title bound by its page.
 */
namespace RALVEBEX.ViewModels.SubViewModels
{
    public class CustomIntroductionViewModel : BaseViewModel
    {
        public CustomIntroductionViewModel()
        {
            Title = "Custom Introduction";
        }
    }
}
