/*
 * Reaches the platform's services through the DependencyService.
 */
using RALVEBEX.Services;
using Xamarin.Forms;

namespace RALVEBEX.Utils
{
    public static class DependenciesManager
    {
        public static void ShowToast(string message)
        {
            DependencyService.Get<IToastService>().ShowToast(message);
        }
    }
}
