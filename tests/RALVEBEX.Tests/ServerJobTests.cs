/*
 * The jobs that talk to the user API server, run against the stand-in server started in this
 * process on a free port: the start with a saved login, Custom age, Custom introduction and Custom
 * GIF profile.
 */
using System;
using System.IO;
using Device;
using RALVEBEX.Common;
using RALVEBEX.Views;
using Server;
using Xamarin.Forms;
using Xunit;

namespace RALVEBEX.Tests
{
    public sealed class ServerFixture : IDisposable
    {
        public readonly UserApiServer Server = new UserApiServer("1234", "secret-token", Path.Combine(Path.GetTempPath(), "ralvebex-test-files-" + Guid.NewGuid()));

        public ServerFixture()
        {
            // Port 0 lets the system choose a free port. The address returned by StartAsync
            // becomes the app's server address, and the constructor blocks because a fixture
            // constructor cannot await.
            StaticConfigs.httpDN = Server.StartAsync("http://127.0.0.1:0").GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            Server.StopAsync().GetAwaiter().GetResult();
            // The folder name carries a new Guid, so each run removes only its own uploads.
            Directory.Delete(Server.FilesFolder, true);
        }
    }

    public class ServerJobTests : PhoneTest, IClassFixture<ServerFixture>
    {
        readonly UserApiServer server;

        public ServerJobTests(ServerFixture fixture)
        {
            server = fixture.Server;
        }

        Phone OpenCustomPage(string button, string answers = "")
        {
            // These credentials match the ones the fixture server was built with, so the app opens
            // on the home page.
            Phone phone = StartLoggedIn("1234", "secret-token", answers);
            phone.Do("tab Custom Details");
            phone.Do("tap " + button);
            // Clears the output so each test's asserts see only what its own steps printed.
            Shown();
            return phone;
        }

        /// <summary>
        /// Runs the steps with the app pointed at a port where no server listens.
        /// </summary>
        static void WithNoServer(Action steps)
        {
            // The real address is restored in finally, so a failing assert does not leave later
            // tests in the class pointed at the dead port.
            string server = StaticConfigs.httpDN;
            StaticConfigs.httpDN = "http://127.0.0.1:1";
            try
            {
                steps();
            }
            finally
            {
                StaticConfigs.httpDN = server;
            }
        }

        [Fact]
        public void SavedLoginConfirmedByTheServerShowsHomeElseLogin()
        {
            Assert.IsType<HomePage>(StartLoggedIn("1234", "secret-token").Page);
            Assert.Equal("1234", StaticConfigs.UserDetails.userId);

            Assert.IsType<LoginPage>(StartLoggedIn("1234", "wrong-token").Page);
            Assert.Contains("toast: Invalid login credentials, please re-login.", Shown());

            // An unreachable server yields the same toast and login page as a wrong token.
            WithNoServer(() =>
            {
                Assert.IsType<LoginPage>(StartLoggedIn("1234", "secret-token").Page);
                Assert.Contains("toast: Invalid login credentials, please re-login.", Shown());
            });
        }

        [Fact]
        public void CustomAgeSendsThePaddedBirthday()
        {
            Phone phone = OpenCustomPage("Custom age");
            phone.Do("type 1 1955");
            phone.Do("type 2 9");
            phone.Do("type 3 23");
            phone.Do("tap Apply");

            // The month 9 is padded to two digits, so 1955, 9 and 23 become 1955-09-23.
            Assert.Equal("1955-09-23", server.Account["birthday"]);
            Assert.Equal("1955-09-23", StaticConfigs.UserDetails.birthday);
            Assert.Contains("toast: Success!", Shown());

            // Only the year field is retyped, so month and day keep 9 and 23. Year 7 is padded to
            // four digits, giving 0007-09-23.
            phone.Do("type 1 7");
            phone.Do("tap Apply");
            Assert.Equal("0007-09-23", server.Account["birthday"]);
        }

        [Theory]
        [InlineData("", "9", "23", "Please fill the fields first!")]
        [InlineData("19x5", "9", "23", "Fatal error; The format of the birthday is incorrect!")]
        [InlineData("10000", "9", "23", "The year should be between 1 and 9999!")]
        [InlineData("1955", "13", "0", "The day should be between 1 and 31!")]
        [InlineData("1955", "13", "23", "The month should be between 1 and 12!")]
        [InlineData("1955", "2", "30", "Do you really think February 30 exists? lmao")]
        [InlineData("1955", "2", "31", "Do you really think February 31 exists? lmao")]
        public void CustomAgeChecksSendNothing(string year, string month, string day, string toast)
        {
            Phone phone = OpenCustomPage("Custom age");
            phone.Do("type 1 " + year);
            phone.Do("type 2 " + month);
            phone.Do("type 3 " + day);
            phone.Do("tap Apply");

            // No "server: PUT" text may appear in the output, which shows the request never went
            // out.
            string shown = Shown();
            Assert.Contains("toast: " + toast, shown);
            Assert.DoesNotContain("server: PUT", shown);
        }

        [Fact]
        public void CustomIntroductionJoinsLinesWithBackslashN()
        {
            Phone phone = OpenCustomPage("Custom introduction");
            phone.Do("tap Apply");
            Assert.Contains("toast: Please fill the field!", Shown());

            // The C# literal puts a backslash and an n into the field, not a line break, and the
            // server stores those characters unchanged.
            phone.Do("type 1 Hi\\nThere");
            phone.Do("tap Apply");
            Assert.Equal("Hi\\nThere", server.Account["details"]);
            Assert.Contains("toast: Success!", Shown());

            phone.Do("type 1 Join my scam");
            phone.Do("tap Apply");
            // A refused introduction leaves the previously stored details on the server.
            Assert.Equal("Hi\\nThere", server.Account["details"]);
            Assert.Contains("toast: The introduction may have sensitive words!", Shown());
        }

        [Fact]
        public void CustomGifProfileUploadsTheGifAndSetsItsLink()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            string gif = Path.Combine(folder, "dance.gif");
            string png = Path.Combine(folder, "still.png");
            string big = Path.Combine(folder, "big.GIF");
            // The gif and png files get identical bytes, while big.GIF holds 1000001 zero bytes.
            byte[] bytes = { 0x47, 0x49, 0x46, 0x38, 0x39, 0x61, 0x01, 0x00 };
            File.WriteAllBytes(gif, bytes);
            File.WriteAllBytes(png, bytes);
            File.WriteAllBytes(big, new byte[1000001]);
            // Each "Pick a file" tap reads the next answer line, in the order png, big, gif.
            Phone phone = OpenCustomPage("Custom GIF profile", $"{png}\n{big}\n{gif}\n");

            phone.Do("tap Apply");
            Assert.Contains("toast: Please select a file before!", Shown());
            phone.Do("tap Pick a file");
            Assert.Contains("toast: The file is not a gif!", Shown());
            phone.Do("tap Pick a file");
            // The oversized file is accepted by the picker and only refused when Apply is tapped.
            phone.Do("tap Apply");
            Assert.Contains("toast: The file size is too big!", Shown());

            phone.Do("tap Pick a file");
            Assert.Contains("Current file: dance.gif", Shown());
            phone.Do("tap Apply");
            Assert.Contains("toast: Success!", Shown());
            // The upload is stored as avatar.jpg whatever the picked file was named, and its link
            // is built from the current server address.
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(server.FilesFolder, "avatar.jpg")));
            Assert.Equal(StaticConfigs.httpDN + "/files/avatar.jpg", server.Account["picUrl"]);

            WithNoServer(() =>
            {
                phone.Do("tap Apply");
                Assert.Contains("toast: Unknown code -1; Please contact your administrator.", Shown());
                // After the failed upload the Apply button is enabled again, so the user can
                // retry.
                Assert.True(phone.Page.FindByName<Button>("ApplyButton").IsEnabled);
            });
            Directory.Delete(folder, true);
        }
    }
}
