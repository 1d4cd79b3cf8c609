/*
 * Tests user registration against the Serversoft server on a local port, first through the region,
 * country and state lists it returns, then through a registration on the page that is refused once
 * and then accepted. The page test finds its text boxes and combo boxes by type and position, so
 * their order in the editor matters. After the form closes, a new UserRegistration checks that the
 * saved user needs no further registration. After Cancel, that same check throws.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HLUserRegistration;
using Xunit;
using static gTools.Tests.Helpers;

namespace gTools.Tests
{
    /// <summary>
    /// Against the Serversoft stand-in that test.sh starts on 127.0.0.1:5800 in the test namespace.
    /// </summary>
    [Collection("UI")]
    public class RegistrationTests
    {
        [Fact]
        public void ListsComeFromTheServerAndAnErrorAnswerThrows()
        {
            UserRegistration registration = new UserRegistration(null, null);
            RegionDef[] regions = registration.GetRegions();
            Assert.Contains("Europe", regions.Select(r => r.Name));
            // No region named UNKNOWN may reach the list.
            Assert.DoesNotContain("UNKNOWN", regions.Select(r => r.Name));
            int europe = regions.Single(r => r.Name == "Europe").ID;
            CountryDef[] countries = registration.GetCountries(europe);
            Assert.Contains("Germany", countries.Select(c => c.Name));
            Assert.All(countries, c => Assert.Equal(europe, c.RegionID));
            Assert.Contains(registration.GetStates(), s => s.NameShort == "TX" && s.NameLong == "Texas");
            // Asking for the countries of a region ID that does not exist draws an error answer,
            // and GetCountries turns that into an exception.
            Assert.Throws<Exception>(() => registration.GetCountries(4242));
        }

        [Fact]
        public void ThePageShowsARefusalThenRegistersAndTheNextCheckFindsTheUser()
        {
            CConfigData config = new CConfigData(new CListTree());
            using (Form form = new Form() { Width = 600, Height = 700 })
            {
                CRegistration_Display page = new CRegistration_Display(config) { Dock = DockStyle.Fill };
                form.Controls.Add(page);
                form.Show();
                RegistrationEditor editor = All(page).OfType<RegistrationEditor>().Single();
                TextBox[] boxes = All(editor).OfType<TextBox>().ToArray();
                ComboBox[] lists = All(editor).OfType<ComboBox>().ToArray();
                Label status = editor.Controls.OfType<Label>().Single();
                Button send = All(editor).OfType<Button>().Single();
                // The region and state lists fill in later, and the region list must also be
                // enabled before a selection is made.
                WaitFor(() => lists[0].Items.Count > 0 && lists[0].Enabled && lists[2].Items.Count > 0, 10);
                lists[0].SelectedItem = lists[0].Items.Cast<RegionDef>().Single(r => r.Name == "North America");
                // Countries are fetched for the chosen region, so the list is waited on again
                // after the region is selected.
                WaitFor(() => lists[1].Items.Cast<CountryDef>().Any(c => c.Name == "United States"), 10);
                lists[1].SelectedItem = lists[1].Items.Cast<CountryDef>().Single(c => c.Name == "United States");
                lists[2].SelectedItem = lists[2].Items.OfType<StateDef>().Single(s => s.NameShort == "TX");
                boxes[0].Text = "Joe Dealer";
                boxes[6].Text = "73301";
                boxes[9].Text = "joe";

                // The server refuses the record: its answer shows as an error, nothing is registered.
                send.PerformClick();
                // Firebrick text is the error colour the test waits for; the user ID stays -1 and
                // the button keeps its Register caption.
                WaitFor(() => status.ForeColor == Color.Firebrick, 10);
                Assert.NotEqual("", status.Text);
                Assert.Equal("Register", send.Text);
                Assert.Equal(-1, config.UserID);

                boxes[9].Text = "joe@example.com";
                send.PerformClick();
                // A positive user ID in the config marks a successful registration, and the
                // button's caption changes to updating.
                WaitFor(() => config.UserID > 0, 10);
                Assert.Equal("Update registration", send.Text);
            }

            UserRegistration check = new UserRegistration(null, null);
            Assert.False(check.RegistrationNeeded());
            Assert.Equal(config.UserID, check.ID);
            Assert.Equal("Joe Dealer TX 73301", string.Join(" ", check.User.NameUser, check.User.StateUSA, check.User.Zip));
            check.Cancel();
            Assert.Throws<Exception>(() => check.RegistrationNeeded());
        }
    }
}
