/*
 * Holds one registration record as public fields that start as -1 IDs and empty strings. Pack
 * writes them to a BinaryWriter in one fixed order, with ints as four-byte values and strings
 * through BinaryBuffer.PutStringHL. RegistrationDate is not packed.
 */
using System;
using System.IO;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// A user's registration record; strings start empty, as the message packing needs.
	/// </summary>
	public class UserDef
	{
		/// <summary>
		/// -1 means no user ID; UserRegistration.ID also reports -1 when no record exists, and
		/// Register replaces it with the server's ID.
		/// </summary>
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

		/// <summary>
		/// Packs the record as the registration messages carry it, after their schema
		/// </summary>
		internal void Pack(BinaryWriter writer)
		{
			// The write order is the message layout, so moving, adding or dropping a line changes
			// what the reader receives.
			writer.Write(ID);
			BinaryBuffer.PutStringHL(NamePC, writer);
			BinaryBuffer.PutStringHL(Login, writer);
			BinaryBuffer.PutStringHL(NameUser, writer);
			BinaryBuffer.PutStringHL(Company, writer);
			writer.Write(RegionID);
			writer.Write(CountryID);
			BinaryBuffer.PutStringHL(StreetAddress1, writer);
			BinaryBuffer.PutStringHL(StreetAddress2, writer);
			BinaryBuffer.PutStringHL(City, writer);
			BinaryBuffer.PutStringHL(StateUSA, writer);
			BinaryBuffer.PutStringHL(StateProvince, writer);
			writer.Write(Zip);
			BinaryBuffer.PutStringHL(PostalCode, writer);
			BinaryBuffer.PutStringHL(Phone, writer);
			BinaryBuffer.PutStringHL(EMail, writer);
		}
	}
}
