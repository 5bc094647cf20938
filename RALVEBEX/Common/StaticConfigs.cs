/*
 * The app's shared settings: the server address, the logged-in user's ID, access token and
 * details. The ID and token are kept in user.config in the app data folder, the ID on the first
 * line and the token on the second.
 */
using System.IO;
using RALVEBEX.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RALVEBEX.Common
{
    public static class StaticConfigs
    {
        public static string httpDN = "http://127.0.0.1:5080";
        public static string UserID;
        public static string AccessToken;
        public static UserDetails UserDetails;

        static string ConfigPath => Path.Combine(FileSystem.AppDataDirectory, "user.config");

        public static void LoadConfigs()
        {
            string[] lines = File.ReadAllLines(ConfigPath);
            UserID = lines[0];
            AccessToken = lines[1];
        }

        public static void SaveConfigs()
        {
            File.WriteAllLines(ConfigPath, new[] { UserID, AccessToken });
        }

        public static void Logout()
        {
            File.Delete(ConfigPath);
            UserID = null;
            AccessToken = null;
            UserDetails = null;
            Shell.Current.GoToAsync("//LoginPage");
        }
    }
}
