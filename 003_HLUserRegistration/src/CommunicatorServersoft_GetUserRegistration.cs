using System;
using System.Windows.Forms;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// Get user registration from ELAN server
	/// </summary>
	internal class CommunicatorServersoft_GetUserRegistration : CommunicatorServersoft
	{
		#region Inbound data members

		private int iUserID;
		private string sNamePC;
		private string sLogin;

		#endregion

		#region Internal operational data

		private bool bResponseReceived;
		private UserDef userDB;

		/// <summary>
		/// Check whether answer is received
		/// </summary>
		public bool ResponseReceived { get { return bResponseReceived; } }

		/// <summary>
		/// User data received from the server
		/// </summary>
		public UserDef User { get { return userDB; } }

		public CommunicatorServersoft_GetUserRegistration(int iUserID, string sNamePC, string sLogin, CallbackTraceOutput outputTrace, CallbackTraceOutput outputError, CallbackDone callbackDone)
			: base(outputTrace, outputError, callbackDone)
		{
			this.iUserID = iUserID;
			this.sNamePC = sNamePC;
			this.sLogin = sLogin;
		}

		#endregion

		/// <summary>
		/// Enables controls.
		/// Allow callers to disable controls during querying process.
		/// It's because querying process is time-consuming
		/// and this class can be used by UI-employing applications
		/// </summary>
		/// <returns>Operation result</returns>
		public override bool EnableControlsIfSucceeded() { return false; }
		/// <summary>
		/// Disables controls.
		/// Allow callers to disable controls during querying process.
		/// It's because querying process is time-consuming
		/// and this class can be used by UI-employing applications
		/// </summary>
		/// <returns>Operation result</returns>
		public override bool EnableControlsIfFailed() { return false; }

		/// <summary>
		/// Generate query message
		/// </summary>
		/// <returns>Message to be sent to a server</returns>
		protected override MessageHL GenerateRequest()
		{
			// The lookup keys are the user ID, PC name and login, packed in that order by
			// Message_GetUserRegistration_Q.
			OutputTrace("Querying ELAN server for user registration data...");
			return new Message_GetUserRegistration_Q(0, iUserID, sNamePC, sLogin);
		}
		/// <summary>
		/// Convert response message into actual message object depending on its ID
		/// </summary>
		/// <param name="shMessageID">Message ID</param>
		/// <param name="msgSocket">Message buffer</param>
		/// <returns>Converted message or NULL for unrecognized message ID</returns>
		protected override MessageHL UnpackResponse(short shMessageID, byte[] msgSocket)
		{
			// Only a server error or the user registration answer is recognised. Other IDs return
			// null.
			switch (shMessageID)
			{
				case (short)HLM_Message.HL_MESSAGE_SERVERERROR:
					return new Message_ServersoftError(msgSocket);
				case (short)HLM_Message.HL_MESSAGE_GETUSER_REG_A:
					return new Message_GetUserRegistration_A(msgSocket);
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
			Message_GetUserRegistration_A msg = msgA as Message_GetUserRegistration_A;
			// The flag is raised before User is replaced, so ResponseReceived marks that User now
			// holds the server's record.
			bResponseReceived = true;
			userDB = msg.User;
		}

	}
}
