using System;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// Register user (or update the registration) on ELAN server
	/// </summary>
	internal class CommunicatorServersoft_RegisterUser : CommunicatorServersoft
	{
		#region Inbound data members

		private UserDef user;

		#endregion

		#region Internal operational data

		private bool bResponseReceived;
		private int iUserID = -1;

		/// <summary>
		/// Check whether answer is received
		/// </summary>
		public bool ResponseReceived { get { return bResponseReceived; } }

		/// <summary>
		/// The ID the server registered the user under
		/// </summary>
		public int UserID { get { return iUserID; } }

		public CommunicatorServersoft_RegisterUser(UserDef user, CallbackTraceOutput outputTrace, CallbackTraceOutput outputError, CallbackDone callbackDone)
			: base(outputTrace, outputError, callbackDone)
		{
			this.user = user;
		}

		#endregion

		/// <summary>
		/// Generate query message
		/// </summary>
		/// <returns>Message to be sent to a server</returns>
		protected override MessageHL GenerateRequest()
		{
			OutputTrace("Sending user registration to ELAN server...");
			return new Message_RegisterUser_Q(0, user);
		}
		/// <summary>
		/// Convert response message into actual message object depending on its ID
		/// </summary>
		/// <param name="shMessageID">Message ID</param>
		/// <param name="msgSocket">Message buffer</param>
		/// <returns>Converted message or NULL for unrecognized message ID</returns>
		protected override MessageHL UnpackResponse(short shMessageID, byte[] msgSocket)
		{
			switch (shMessageID)
			{
				case (short)HLM_Message.HL_MESSAGE_SERVERERROR:
					return new Message_ServersoftError(msgSocket);
				case (short)HLM_Message.HL_MESSAGE_REGISTERUSER_A:
					return new Message_RegisterUser_A(msgSocket);
				default:
					return null;
			}
		}
		/// <summary>
		/// Process response message receved
		/// </summary>
		/// <param name="msgA">Response message</param>
		protected override void ProcessResponse(MessageHL msgA)
		{
			Message_RegisterUser_A msg = msgA as Message_RegisterUser_A;
			bResponseReceived = true;
			iUserID = msg.UserID;
		}

	}
}
