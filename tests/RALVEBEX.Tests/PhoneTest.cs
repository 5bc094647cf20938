/*
 * Base of the tests: each starts the app on the stand-in phone as a user would, with no saved
 * login unless it writes one, and reads what the phone shows. The phone and the app share the
 * console, so the tests run one at a time.
 */
using System;
using System.IO;
using Device;
using Xamarin.Essentials;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALVEBEX.Tests
{
    public abstract class PhoneTest : IDisposable
    {
        readonly TextWriter console = Console.Out;
        readonly StringWriter output = new StringWriter();

        protected PhoneTest()
        {
            Console.SetOut(output);
            Directory.CreateDirectory(FileSystem.AppDataDirectory);
            File.Delete(ConfigPath);
        }

        protected static string ConfigPath => Path.Combine(FileSystem.AppDataDirectory, "user.config");

        /// <summary>
        /// Starts the phone; the answers are the input lines that alerts and the file picker read.
        /// </summary>
        protected static Phone Start(string answers = "")
        {
            Console.SetIn(new StringReader(answers));
            return Phone.Start();
        }

        protected static Phone StartLoggedIn(string userId, string accessToken, string answers = "")
        {
            File.WriteAllLines(ConfigPath, new[] { userId, accessToken });
            return Start(answers);
        }

        /// <summary>
        /// What the phone has printed since the last call.
        /// </summary>
        protected string Shown()
        {
            string shown = output.ToString();
            output.GetStringBuilder().Clear();
            return shown;
        }

        public void Dispose()
        {
            Console.SetOut(console);
        }
    }
}
