using System;
using System.IO;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// User registration query message
	/// </summary>
	class Message_GetUserRegistration_Q : MessageHL
	{
		#region Inbound data members

		// Keys to search user registration
		private int iUserID;
		/// <summary>
		/// The PC name and login are packed after the numeric ID. Reader and writer must keep this
		/// order.
		/// </summary>
		private string sNamePC;
		private string sLogin;
		public int UserID { get { return iUserID; } }
		public string NamePC { get { return sNamePC; } }
		public string Login { get { return sLogin; } }

		#endregion

		#region Constructors

		/// <summary>
		/// Message embedded constructor from packed embedded message
		/// </summary>
		/// <param name="msg">Packed embedded message</param>
		/// <exception cref="Exception">Message unpacking failed</exception>
		public Message_GetUserRegistration_Q(byte[] msg) : base(msg)
		{
			try
			{
				using (MemoryStream msData = new MemoryStream(msgData, 0, msgData.Length))
				using (BinaryReader reader = new BinaryReader(msData))
				{
					// Unpack data
					int iSchema = reader.ReadInt32();
					iUserID = reader.ReadInt32();
					sNamePC = BinaryBuffer.GetStringHL(reader);
					sLogin = BinaryBuffer.GetStringHL(reader);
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
		/// <param name="iUserID">User ID</param>
		/// <param name="sNamePC">User PC name</param>
		/// <param name="sLogin">User login</param>
		public Message_GetUserRegistration_Q(short shSenderID, int iUserID, string sNamePC, string sLogin) : base(shSenderID, HLM_Message.HL_MESSAGE_GETUSER_REG_Q)
		{
			this.iUserID = iUserID;
			this.sNamePC = sNamePC;
			this.sLogin = sLogin;
		}
		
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
				writer.Write(iUserID);
				BinaryBuffer.PutStringHL(sNamePC, writer);
				BinaryBuffer.PutStringHL(sLogin, writer);

				msgData = msData.ToArray();
			}
		}

		/// <summary>
		/// Convert the message internal data into the printable string
		/// </summary>
		/// <returns>Printable string</returns>
		public override string ToString()
		{
			// This is for tracing only. The output shows the ID, then the PC name and login joined
			// by a backslash.
			return string.Format("{0}\nUser: #{1} ({2}\\{3}", base.ToString(), iUserID, sNamePC, sLogin);
		}

	}
}
