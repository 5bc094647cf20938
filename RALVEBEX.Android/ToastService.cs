/*
 * Shows the app's toasts through Android's Toast; registered with the DependencyService.
 */
using Android.Widget;
using RALVEBEX.Services;

[assembly: Xamarin.Forms.Dependency(typeof(RALVEBEX.Droid.ToastService))]
namespace RALVEBEX.Droid
{
    public class ToastService : IToastService
    {
        public void ShowToast(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Short).Show();
        }
    }
}
