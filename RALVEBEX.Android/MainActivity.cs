/*
 * The launcher activity: starts Xamarin.Essentials and Xamarin.Forms, then loads the app.
 */
using Android.App;
using Android.OS;

namespace RALVEBEX.Droid
{
    [Activity(MainLauncher = true, Theme = "@style/MainTheme")]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Both inits run before LoadApplication because creating App builds the Shell and its
            // pages, which need Xamarin.Forms initialized, and Essentials has to be ready before
            // any page uses it.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
