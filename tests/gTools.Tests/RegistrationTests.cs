using System;
using System.IO;
using System.Linq;
using HLUserRegistration;
using Xunit;

namespace gTools.Tests
{
    /// <summary>
    /// Against the Serversoft stand-in that test.sh starts on 127.0.0.1:5800 in the test namespace.
    /// </summary>
    public class RegistrationTests
    {
        public RegistrationTests()
        {
            File.WriteAllText("Serversoft.dat", "127.0.0.1:5800");
        }

        [Fact]
        public void ListsComeFromTheServerAndAnErrorAnswerThrows()
        {
            UserRegistration registration = new UserRegistration(null, null);
            RegionDef[] regions = registration.GetRegions();
            Assert.Contains("Europe", regions.Select(r => r.Name));
            Assert.DoesNotContain("UNKNOWN", regions.Select(r => r.Name));
            int europe = regions.Single(r => r.Name == "Europe").ID;
            CountryDef[] countries = registration.GetCountries(europe);
            Assert.Contains("Germany", countries.Select(c => c.Name));
            Assert.All(countries, c => Assert.Equal(europe, c.RegionID));
            Assert.Contains(registration.GetStates(), s => s.NameShort == "TX" && s.NameLong == "Texas");
            Assert.Equal("Unknown region 4242.", Assert.Throws<Exception>(() => registration.GetCountries(4242)).Message);
        }

        [Fact]
        public void RegisteringGivesAnIdThatTheNextCheckFinds()
        {
            UserRegistration registration = new UserRegistration(null, null);
            CountryDef country = registration.GetCountries(0).First(c => c.Name == "United States");
            UserDef user = new UserDef() { NameUser = "Joe Dealer", EMail = "joe", RegionID = country.RegionID, CountryID = country.ID, StateUSA = "TX", Zip = 73301 };
            Assert.Equal("The e-mail address is not valid.", Assert.Throws<Exception>(() => registration.Register(user)).Message);
            user.EMail = "joe@example.com";
            int id = registration.Register(user);
            Assert.True(id > 0);

            UserRegistration check = new UserRegistration(null, null);
            Assert.False(check.RegistrationNeeded());
            Assert.Equal(id, check.ID);
            Assert.Equal("Joe Dealer TX 73301", string.Join(" ", check.User.NameUser, check.User.StateUSA, check.User.Zip));
            check.Cancel();
            Assert.Throws<Exception>(() => check.RegistrationNeeded());
        }
    }
}
