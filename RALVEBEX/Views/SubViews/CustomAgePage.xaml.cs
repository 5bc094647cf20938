/*
 * Reads a year, month and day from three entries, checks them and formats them as a zero-padded
 * year-month-day string, then sends that string as the "birthday" field of a user-info edit
 * request. BuildBirthday has to succeed before anything is sent, and it passes its result to the
 * click handler through the BuildedBirthday field. When the response has code 1, the returned data
 * replaces the stored user details; otherwise a toast is shown. All feedback to the user goes
 * through toasts.
 */
using RALVEBEX.Common;
using RALVEBEX.Utils;
using System;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace RALVEBEX.Views.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomAgePage : ContentPage
    {
        /// <summary>
        /// Set only when every check in BuildBirthday passes, so a failed check leaves the previous
        /// value (null at first) in place.
        /// </summary>
        private string BuildedBirthday;

        public CustomAgePage()
        {
            InitializeComponent();
            // The year placeholder is worked out once, from the device clock, when the page is
            // built.
            YearEntry.Placeholder = (DateTime.Now.Year - 69).ToString();
        }

        private async void OnApplyButtonClicked(object sender, EventArgs e)
        {
            // The handler returns here on a failed check, so the request is only sent with a
            // string just built from the current entries.
            if (BuildBirthday() == false)
                return;
            var response = await RequestServiceManager.SendEditUserInfo(StaticConfigs.UserID, StaticConfigs.AccessToken, ("birthday", BuildedBirthday));
            // A null response is reported as code -1, kept apart from the codes the server
            // returns.
            if (response == null)
            {
                DependenciesManager.ShowToast("Unknown code -1; Please contact your administrator.");
                return;
            }
            // Only code 1 counts as success, and the user details are stored before the success
            // toast appears.
            if (response.code == 1)
            {
                StaticConfigs.UserDetails = response.data;
                DependenciesManager.ShowToast("Success!");
            }
            else
            {
                DependenciesManager.ShowToast($"Unknown code {response.code}; Please contact your administrator.");
                return;
            }
        }

        private bool BuildBirthday()
        {
            if (string.IsNullOrWhiteSpace(YearEntry.Text) || string.IsNullOrWhiteSpace(MonthEntry.Text) || string.IsNullOrWhiteSpace(DayEntry.Text))
            {
                DependenciesManager.ShowToast("Please fill the fields first!");
                return false;
            }
            int year = 0;
            int month = 0;
            int day = 0;
            // int.Parse throws on non-numeric text or values outside Int32. Any such throw becomes
            // the format toast, while text like "-5" parses and is rejected by the range checks
            // below.
            try
            {
                year = int.Parse(YearEntry.Text);
                month = int.Parse(MonthEntry.Text);
                day = int.Parse(DayEntry.Text);
            }
            catch
            {
                DependenciesManager.ShowToast("Fatal error; The format of the birthday is incorrect!");
                return false;
            }
            // The checks run year, then day, then month. With month 13 and day 0, the day message
            // is the one shown.
            if (year <= 0 || year > 9999)
            {
                DependenciesManager.ShowToast("The year should be between 1 and 9999!");
                return false;
            }
            if (day <= 0 || day > 31)
            {
                DependenciesManager.ShowToast("The day should be between 1 and 31!");
                return false;
            }
            if (month <= 0 || month > 12)
            {
                DependenciesManager.ShowToast("The month should be between 1 and 12!");
                return false;
            }
            // February 30 and 31 get their own messages; any other day past the end of its month,
            // such as April 31 or February 29 outside a leap year, is rejected after them.
            if (month == 2 && day == 30)
            {
                DependenciesManager.ShowToast("Do you really think February 30 exists? lmao");
                return false;
            }
            if (month == 2 && day == 31)
            {
                DependenciesManager.ShowToast("Do you really think February 31 exists? lmao");
                return false;
            }
            if (day > DateTime.DaysInMonth(year, month))
            {
                DependenciesManager.ShowToast("The day should be between 1 and " + DateTime.DaysInMonth(year, month) + "!");
                return false;
            }
            string yearString = "";
            string monthString = "";
            string dayString = "";
            // The year is already limited to 1–9999, so its text is 1–4 characters and one branch
            // always applies: 7 becomes "0007" and 123 becomes "0123".
            if (year.ToString().Length == 1)
                yearString = "000" + year.ToString();
            else if (year.ToString().Length == 2)
                yearString = "00" + year.ToString();
            else if (year.ToString().Length == 3)
                yearString = "0" + year.ToString();
            else if(year.ToString().Length == 4)
                yearString = year.ToString();
            // Month and day are padded to two digits, so 9 becomes "09".
            if (month.ToString().Length == 1)
                monthString = "0" + month.ToString();
            else
                monthString = month.ToString();
            if (day.ToString().Length == 1)
                dayString = "0" + day.ToString();
            else
                dayString = day.ToString();
            // Year 1955, month 9 and day 23 give "1955-09-23". The field is set before returning
            // true so the caller can read it.
            BuildedBirthday = yearString + "-" + monthString + "-" + dayString;
            return true;
        }
    }
}
