using System;
using System.Collections.Generic;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// Get countries list from ELAN server
	/// </summary>
	internal class CommunicatorServersoft_GetListCountries : CommunicatorServersoft
	{
		#region Inbound data members

		// Country filter
		private int iRegionID;

		#endregion

		#region Internal operational data

		private bool bResponseReceived;
		private CountryDef[] countries;

		/// <summary>
		/// Check whether answer is received
		/// </summary>
		public bool ResponseReceived { get { return bResponseReceived; } }
		
		/// <summary>
		/// List of countries received from the server
		/// </summary>
		public CountryDef[] Countries { get { return countries; } }

		public CommunicatorServersoft_GetListCountries(int iRegionID, CallbackTraceOutput outputTrace, CallbackTraceOutput outputError, CallbackDone callbackDone)
			: base(outputTrace, outputError, callbackDone)
		{
			this.iRegionID = iRegionID;
		}

		#endregion

		/// <summary>
		/// Generate query message
		/// </summary>
	/// <returns>Message to be sent to a server</returns>
		protected override MessageHL GenerateRequest()
		{
			OutputTrace("Querying ELAN server for countries list...");
			// Schema 5 is requested. iRegionID is passed as the filter that limits the country
			// list to one region.
			return new Message_GetListCountries_Q(0, 5, iRegionID);
		}
		/// <summary>
		/// Convert response message into actual message object depending on its ID
		/// </summary>
		/// <param name="shMessageID">Message ID</param>
		/// <param name="msgSocket">Message buffer</param>
		/// <returns>Converted message or NULL for unrecognized message ID</returns>
		protected override MessageHL UnpackResponse(short shMessageID, byte[] msgSocket)
		{
			// Only a server error or the countries answer is recognised. Any other ID gives null.
			switch (shMessageID)
			{
				case (short)HLM_Message.HL_MESSAGE_SERVERERROR:
					return new Message_ServersoftError(msgSocket);
				case (short)HLM_Message.HL_MESSAGE_GETLIST_COUNTRIES_A:
					return new Message_GetListCountries_A(msgSocket);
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
			Message_GetListCountries_A msg = msgA as Message_GetListCountries_A;
			// Countries holds whatever the server returned, with no filtering, unlike the regions
			// query.
			bResponseReceived = true;
			countries = msg.Countries;
		}

	}
}
