using System;
using System.IO;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// Get states list response message
	/// </summary>
	class Message_GetListStates_A : MessageHL
	{
		#region Inbound data members

		private int iSchema;
		private StateDef[] states = new StateDef[0];

		/// <summary>
		/// State list
		/// </summary>
		public StateDef[] States { get { return states; } }

		#endregion

		#region Constructors

		/// <summary>
		/// Message embedded constructor from packed embedded message
		/// </summary>
		/// <param name="msg">Packed embedded message</param>
		/// <exception cref="Exception">Message unpacking failed</exception>
		public Message_GetListStates_A(byte[] msg) : base(msg)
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
					states = new StateDef[iNItems];
					for (int i = 0; i < states.Length; i++)
					{
						// The field order is ID, short name, long name. PackMessageData writes
						// them in the same order.
						int iID = reader.ReadInt32();
						string sNameShort = BinaryBuffer.GetStringHL(reader);
						string sNameLong = BinaryBuffer.GetStringHL(reader);
						states[i] = new StateDef(iID, sNameShort, sNameLong);
					}
				}
			}
			catch (Exception e)
			{
				// Parsing errors are wrapped with the message ID. States then stays empty, or
				// partly built if it failed midway.
				string sEMsg = "Message " + messageID + " parsing failed. Error: " + e.Message;
				throw new Exception(sEMsg);
			}
		}
		/// <summary>
		/// Object initializing constructor
		/// </summary>
		/// <param name="shSenderID">Sender ID</param>
		/// <param name="iSchema">Data schema version</param>
		/// <param name="states">States list</param>
		public Message_GetListStates_A(short shSenderID, int iSchema, StateDef[] states) : base(shSenderID, HLM_Message.HL_MESSAGE_GETLIST_STATES_A) { this.iSchema = iSchema; this.states = states; }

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
				writer.Write(states.Length);
				foreach (StateDef state in states)
				{
					writer.Write(state.ID);
					BinaryBuffer.PutStringHL(state.NameShort, writer);
					BinaryBuffer.PutStringHL(state.NameLong, writer);
				}

				msgData = msData.ToArray();
			}
		}

	}
}
