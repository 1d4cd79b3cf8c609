using System;
using System.IO;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// Register user query message: the user's registration record, sent to be stored
	/// (ID -1 for a new user, or the ID of the record to update)
	/// </summary>
	class Message_RegisterUser_Q : MessageHL
	{
		#region Inbound data members

		// User registration to store
		private UserDef user = new UserDef();
		public UserDef User { get { return user; } }

		#endregion

		#region Constructors

		/// <summary>
		/// Message embedded constructor from packed embedded message
		/// </summary>
		/// <param name="msg">Packed embedded message</param>
		/// <exception cref="Exception">Message unpacking failed</exception>
		public Message_RegisterUser_Q(byte[] msg) : base(msg)
		{
			try
			{
				using (MemoryStream msData = new MemoryStream(msgData, 0, msgData.Length))
				using (BinaryReader reader = new BinaryReader(msData))
				{
					// Unpack data: the fields of the registration answer (schema 5), without the date
					int iSchema = reader.ReadInt32();
					user.ID = reader.ReadInt32();
					user.NamePC = BinaryBuffer.GetStringHL(reader);
					user.Login = BinaryBuffer.GetStringHL(reader);
					user.NameUser = BinaryBuffer.GetStringHL(reader);
					user.Company = BinaryBuffer.GetStringHL(reader);
					user.RegionID = reader.ReadInt32();
					user.CountryID = reader.ReadInt32();
					user.StreetAddress1 = BinaryBuffer.GetStringHL(reader);
					user.StreetAddress2 = BinaryBuffer.GetStringHL(reader);
					user.City = BinaryBuffer.GetStringHL(reader);
					user.StateUSA = BinaryBuffer.GetStringHL(reader);
					user.StateProvince = BinaryBuffer.GetStringHL(reader);
					user.Zip = reader.ReadInt32();
					user.PostalCode = BinaryBuffer.GetStringHL(reader);
					user.Phone = BinaryBuffer.GetStringHL(reader);
					user.EMail = BinaryBuffer.GetStringHL(reader);
				}
			}
			catch (Exception e)
			{
				string sEMsg = "Message " + messageID + " parsing failed. Error: " + e.Message;
				throw new Exception(sEMsg);
			}
		}
		/// <summary>
		/// Object initializing constructor
		/// </summary>
		/// <param name="shSenderID">Sender ID</param>
		/// <param name="user">User registration data</param>
		public Message_RegisterUser_Q(short shSenderID, UserDef user) : base(shSenderID, HLM_Message.HL_MESSAGE_REGISTERUSER_Q) { this.user = user; }

		#endregion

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
				user.Pack(writer);

				msgData = msData.ToArray();
			}
		}

	}
}
