using System;
using System.IO;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// Get regions list response message
	/// </summary>
    class Message_GetListRegions_A : MessageHL
    {
		#region Inbound data members

		private int iSchema;
		private RegionDef[] regions = new RegionDef[0];

		/// <summary>
		/// Regions list
		/// </summary>
		public RegionDef[] Regions { get { return regions; } }

		#endregion

		#region Constructors

		/// <summary>
		/// Message embedded constructor from packed embedded message
		/// </summary>
		/// <param name="msg">Packed embedded message</param>
		/// <exception cref="Exception">Message unpacking failed</exception>
		public Message_GetListRegions_A(byte[] msg) : base(msg)
		{
            try
            {
                using (MemoryStream msData = new MemoryStream(msgData, 0, msgData.Length))
                using (BinaryReader reader = new BinaryReader(msData))
                {
                    // Unpack data
                    iSchema = reader.ReadInt32();
                    int iNItems = reader.ReadInt32();
                    // Each item holds at least its 4-byte ID
                    if (iNItems < 0 || iNItems > (msData.Length - msData.Position) / 4)
                        throw new InvalidDataException("Invalid item count: " + iNItems);
                    regions = new RegionDef[iNItems];
                    for (int i = 0; i < regions.Length; i++)
                    {
                        // Each item is an Int32 ID followed by a name string. PackMessageData
                        // writes the same pair.
                        int iID = reader.ReadInt32();
                        string sName = BinaryBuffer.GetStringHL(reader);
                        regions[i] = new RegionDef(iID, sName);
                    }
                }
            }
			catch (Exception e)
            {
				// Failures are rethrown with the message ID. Regions stays empty or partly filled.
				string sEMsg = "Message " + messageID + " parsing failed. Error: " + e.Message;
                throw new Exception(sEMsg);
			}
		}
		/// <summary>
		/// Object initializing constructor
		/// </summary>
		/// <param name="shSenderID">Sender ID</param>
		/// <param name="iSchema">Data schema version</param>
		/// <param name="regions">Regions list</param>
        public Message_GetListRegions_A(short shSenderID, int iSchema, RegionDef[] regions) : base(shSenderID, HLM_Message.HL_MESSAGE_GETLIST_REGIONS_A)
		{
			this.iSchema = iSchema;
			this.regions = regions;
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
                // The count goes first so the reader can check it against the remaining length.
                writer.Write(regions.Length);
                for (int i = 0; i < regions.Length; i++)
                {
                    writer.Write(regions[i].ID);
                    BinaryBuffer.PutStringHL(regions[i].Name, writer);
                }

				msgData = msData.ToArray();
			}
		}
    }
}
