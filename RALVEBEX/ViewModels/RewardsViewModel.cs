/*
 * Screen model that only sets the page title to Rewards.
 */
namespace RALVEBEX.ViewModels
{
    public class RewardsViewModel : BaseViewModel
    {
        public RewardsViewModel()
        {
            Title = "Rewards";
        }
    }
}
