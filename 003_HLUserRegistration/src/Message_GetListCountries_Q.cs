using System;
using System.IO;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// Get countries list query message
	/// </summary>
	class Message_GetListCountries_Q : MessageHL
	{
		#region Inbound data members

		// Expected data schema
		private int iSchema;

		// Country filter
		private int iRegionID;
		public int RegionID { get { return iRegionID; } }
		
		#endregion
		
		#region Constructors

		/// <summary>
		/// Message embedded constructor from packed embedded message
		/// </summary>
		/// <param name="msg">Packed embedded message</param>
		/// <exception cref="Exception">Message unpacking failed</exception>
		public Message_GetListCountries_Q(byte[] msg) : base(msg)
		{
			try
			{
				using (MemoryStream msData = new MemoryStream(msgData, 0, msgData.Length))
				using (BinaryReader reader = new BinaryReader(msData))
				{
					// Unpack data
					iSchema = reader.ReadInt32();
					// The region filter follows the schema as a second Int32.
					iRegionID = reader.ReadInt32();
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
		/// <param name="iSchema">Data schema</param>
		/// <param name="iRegionID">Region ID</param>
		public Message_GetListCountries_Q(short shSenderID, int iSchema, int iRegionID) : base(shSenderID, HLM_Message.HL_MESSAGE_GETLIST_COUNTRIES_Q)
		{
			this.iSchema = iSchema;
			this.iRegionID = iRegionID;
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
				writer.Write(iSchema);
				// The body is 8 bytes: the schema, then the region filter.
				writer.Write(iRegionID);

				msgData = msData.ToArray();
			}
		}
	}
}
