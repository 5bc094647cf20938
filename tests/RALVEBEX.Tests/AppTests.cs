/*
 * The jobs that need no server: the start screen, login, logout, the Discord button, the tabs and
 * the Custom Details menu.
 */
using System;
using System.IO;
using Device;
using RALVEBEX.Views;
using RALVEBEX.Views.SubViews;
using Xunit;

namespace RALVEBEX.Tests
{
    public class AppTests : PhoneTest
    {
        /// <summary>
        /// The answers are the input lines that later prompts read, one per prompt and in order, as
        /// the logout test shows.
        /// </summary>
        static Phone LogIn(string answers = "")
        {
            Phone phone = Start(answers);
            // The numbers follow the login screen's listing, and the values match the two saved
            // lines checked below: ID first, then token.
            phone.Do("type 1 1234");
            phone.Do("type 2 secret-token");
            phone.Do("tap Login");
            return phone;
        }

        [Fact]
        public void StartWithoutSavedLoginShowsLogin()
        {
            Assert.IsType<LoginPage>(Start().Page);
        }

        [Fact]
        public void LoginSavesUserIdAndTokenAndShowsHome()
        {
            Phone phone = LogIn();

            Assert.IsType<HomePage>(phone.Page);
            Assert.Equal(new[] { "1234", "secret-token" }, File.ReadAllLines(ConfigPath));
        }

        [Fact]
        public void LogoutAsksAndOnlyYesLogsOut()
        {
            // The alert treats only a line equal to its accept text as yes, so Cancel declines the
            // first logout and Yes accepts the second.
            Phone phone = LogIn("Cancel\nYes\n");

            // The logout toolbar item is tapped by its icon file name, because a toolbar item
            // without text is named by its icon.
            phone.Do("tap logout.png");
            Assert.IsType<HomePage>(phone.Page);
            Assert.True(File.Exists(ConfigPath));

            // This second tap reads the next answer line, Yes, so the user is logged out and the
            // saved login file is deleted.
            phone.Do("tap logout.png");
            Assert.IsType<LoginPage>(phone.Page);
            Assert.False(File.Exists(ConfigPath));
        }

        [Fact]
        public void DiscordButtonOpensTheInvite()
        {
            LogIn().Do("tap Discord Server");

            // The stub browser prints the address it opens, so the test looks for that printed
            // line in the output.
            Assert.Contains("browser: https://discord.example/invite", Shown());
        }

        [Fact]
        public void RewardsAndMeTabsShowTheirTitles()
        {
            Phone phone = LogIn();

            phone.Do("tab Rewards");
            Assert.Equal("Rewards", phone.Page.Title);
            phone.Do("tab Me");
            // The Me tab's page title is not the same as its tab title.
            Assert.Equal("My profile", phone.Page.Title);
        }

        [Theory]
        [InlineData("Custom age", typeof(CustomAgePage))]
        [InlineData("Custom introduction", typeof(CustomIntroductionPage))]
        [InlineData("Custom GIF profile", typeof(CustomGifProfilePage))]
        public void CustomDetailsButtonOpensItsPageAndBackReturns(string button, Type page)
        {
            Phone phone = LogIn();
            phone.Do("tab Custom Details");

            phone.Do("tap " + button);
            Assert.IsType(page, phone.Page);
            // Back pops the pushed page, so the top page is the Custom Details tab's own page
            // again.
            phone.Do("back");
            Assert.IsType<CustomDetailsPage>(phone.Page);
        }
    }
}
