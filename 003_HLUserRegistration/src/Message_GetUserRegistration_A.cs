/*
 * Converts the user registration answer between its byte form and a UserDef. The byte constructor
 * reads a leading schema number, then the fields in a fixed order, and reads the region and
 * country IDs, the province and the postal code only when the schema is 3 or higher.
 * PackMessageData writes schema 5, lets UserDef write its own fields, and then appends the
 * registration date.
 */
using System;
using System.IO;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// User registration response message
	/// </summary>
	class Message_GetUserRegistration_A : MessageHL
	{
		// User registration
		private UserDef user = new UserDef();
		public UserDef User { get { return user; } }

		/// <summary>
		/// Message embedded constructor from packed embedded message
		/// </summary>
		/// <param name="msg">Packed embedded message</param>
		/// <exception cref="Exception">Message unpacking failed</exception>
		public Message_GetUserRegistration_A(byte[] msg) : base(msg)
		{
			try
			{
				using (MemoryStream msData = new MemoryStream(msgData, 0, msgData.Length))
				using (BinaryReader reader = new BinaryReader(msData))
				{
					// Unpack data
					int iSchema = reader.ReadInt32();
					user.ID = reader.ReadInt32();
					user.NamePC = BinaryBuffer.GetStringHL(reader);
					user.Login = BinaryBuffer.GetStringHL(reader);
					user.NameUser = BinaryBuffer.GetStringHL(reader);
					user.Company = BinaryBuffer.GetStringHL(reader);
					// Schemas below 3 carry no region or country IDs, so these keep the values the
					// new UserDef started with. Reading them anyway would shift every later field.
					if (iSchema >= 3)
					{
						user.RegionID = reader.ReadInt32();
						user.CountryID = reader.ReadInt32();
					}
					user.StreetAddress1 = BinaryBuffer.GetStringHL(reader);
					user.StreetAddress2 = BinaryBuffer.GetStringHL(reader);
					user.City = BinaryBuffer.GetStringHL(reader);
					user.StateUSA = BinaryBuffer.GetStringHL(reader);
					if (iSchema >= 3)
						user.StateProvince = BinaryBuffer.GetStringHL(reader);
					user.Zip = reader.ReadInt32();
					if (iSchema >= 3)
						user.PostalCode = BinaryBuffer.GetStringHL(reader);
					user.Phone = BinaryBuffer.GetStringHL(reader);
					user.EMail = BinaryBuffer.GetStringHL(reader);
					// The date takes 7 bytes: a 2-byte year, then one byte each for month, day,
					// hour, minute and second. Values out of range, such as month 0, make the
					// DateTime constructor throw, and the catch below handles that.
					user.RegistrationDate = new DateTime(reader.ReadInt16(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte());
				}
			}
			catch (Exception e)
			{
				// A read past the end of the buffer or a bad date both surface as a plain
				// Exception naming the message ID. The original exception type is not kept.
				string sEMsg = "Message " + messageID + " parsing failed. Error: " + e.Message;
				throw new Exception(sEMsg);
			}
		}
		/// <summary>
		/// Object initializing constructor
		/// </summary>
		/// <param name="shSenderID">Sender ID</param>
		/// <param name="user">User registration data</param>
		public Message_GetUserRegistration_A(short shSenderID, UserDef user) : base(shSenderID, HLM_Message.HL_MESSAGE_GETUSER_REG_A) { this.user = user; }
		
		/// <summary>
		/// Pack internal message data into packed message
		/// </summary>
		protected override void PackMessageData()
		{
			using (MemoryStream msData = new MemoryStream())
			using (BinaryWriter writer = new BinaryWriter(msData))
			{
				// Pack data
				writer.Write(5);
				// The date is appended after UserDef.Pack in the same 7-byte form that the byte
				// constructor reads last.
				user.Pack(writer);
				writer.Write((short)user.RegistrationDate.Year);
				writer.Write((byte)user.RegistrationDate.Month);
				writer.Write((byte)user.RegistrationDate.Day);
				writer.Write((byte)user.RegistrationDate.Hour);
				writer.Write((byte)user.RegistrationDate.Minute);
				writer.Write((byte)user.RegistrationDate.Second);

				msgData = msData.ToArray();
			}
		}

	}
}
