/*
 * Holds a user's registration details as public string fields, each starting as an empty string
 * rather than null.
 */
namespace gTools
{
    public class CRegistration_User
    {
        public string Name = "";
        public string Company = "";
        public string Region = "";
        public string Country = "";
        public string StateProvince = "";
        public string State = "";
        public string ZipCode = "";
        public string City = "";
        public string Street1 = "";
        public string Street2 = "";
        public string Phone = "";
        public string Email = "";
    }
}
