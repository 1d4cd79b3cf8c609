using System;

namespace HLUserRegistration
{
	/// <summary>
	/// A user's registration record; strings start empty, as the message packing needs.
	/// </summary>
	public class UserDef
	{
		public int ID = -1;
		public string NamePC = "";
		public string Login = "";
		public string NameUser = "";
		public string Company = "";
		public int RegionID = -1;
		public int CountryID = -1;
		public string StreetAddress1 = "";
		public string StreetAddress2 = "";
		public string City = "";
		public string StateUSA = "";
		public string StateProvince = "";
		public int Zip;
		public string PostalCode = "";
		public string Phone = "";
		public string EMail = "";
		public DateTime RegistrationDate = DateTime.Now;
	}
}
