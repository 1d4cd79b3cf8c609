using System;
using System.IO;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// Get countries list response message
	/// </summary>
	class Message_GetListCountries_A : MessageHL
	{
		#region Inbound data members

		private int iSchema;
		private CountryDef[] countries = new CountryDef[0];

		/// <summary>
		/// Countries list
		/// </summary>
		public CountryDef[] Countries { get { return countries; } }

		#endregion

		#region Constructors

		/// <summary>
		/// Message embedded constructor from packed embedded message
		/// </summary>
		/// <param name="msg">Packed embedded message</param>
		/// <exception cref="Exception">Message unpacking failed</exception>
		public Message_GetListCountries_A(byte[] msg) : base(msg)
		{
			try
			{
				using (MemoryStream msData = new MemoryStream(msgData, 0, msgData.Length))
				using (BinaryReader reader = new BinaryReader(msData))
				{
					// Unpack data
					iSchema = reader.ReadInt32();
					int iNItems = reader.ReadInt32();
					// Each item holds at least its 4-byte ID and 4-byte region ID
					if (iNItems < 0 || iNItems > (msData.Length - msData.Position) / 8)
						throw new InvalidDataException("Invalid item count: " + iNItems);
					countries = new CountryDef[iNItems];
					for (int i = 0; i < countries.Length; i++)
					{
						// The order is ID, region ID, name, the same order PackMessageData uses.
						int iID = reader.ReadInt32();
						int iRegionID = reader.ReadInt32();
						string sName = BinaryBuffer.GetStringHL(reader);
						countries[i] = new CountryDef(iID, iRegionID, sName);
					}
				}
			}
			catch (Exception e)
			{
				// Errors are rethrown with the message ID. Countries may be left empty or partly
				// filled.
				string sEMsg = "Message " + messageID + " parsing failed. Error: " + e.Message;
				throw new Exception(sEMsg);
			}
		}
		/// <summary>
		/// Object initializing constructor
		/// </summary>
		/// <param name="shSenderID">Sender ID</param>
		/// <param name="iSchema">Data schema version</param>
		/// <param name="countries">Countries list</param>
		public Message_GetListCountries_A(short shSenderID, int iSchema, CountryDef[] countries) : base(shSenderID, HLM_Message.HL_MESSAGE_GETLIST_COUNTRIES_A)
		{
			this.iSchema = iSchema;
			this.countries = countries;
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
				// The count comes before the items so the reader can check it against the
				// remaining length.
				writer.Write(countries.Length);
				foreach (CountryDef country in countries)
				{
					writer.Write(country.ID);
					writer.Write(country.RegionID);
					BinaryBuffer.PutStringHL(country.Name, writer);
				}

				msgData = msData.ToArray();
			}
		}

	}
}
