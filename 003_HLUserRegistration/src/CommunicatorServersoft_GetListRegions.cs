using System;
using System.Collections.Generic;
using HLUtilities;

namespace HLUserRegistration
{
    /// <summary>
    /// Get regions list from ELAN server
    /// </summary>
    internal class CommunicatorServersoft_GetListRegions : CommunicatorServersoft
    {
        #region Internal operational data

        private bool bResponseReceived;
        private RegionDef[] regions;
        
		/// <summary>
		/// Check whether answer is received
        /// </summary>
        public bool ResponseReceived { get { return bResponseReceived; } }
		
		/// <summary>
		/// List of regions received from the server
		/// </summary>
		public RegionDef[] Regions { get { return regions; } }

		public CommunicatorServersoft_GetListRegions(CallbackTraceOutput outputTrace, CallbackTraceOutput outputError, CallbackDone callbackDone)
			: base(outputTrace, outputError, callbackDone)
		{
		}

        #endregion

        /// <summary>
        /// Generate query message
        /// </summary>
        /// <returns>Message to be sent to a server</returns>
        protected override MessageHL GenerateRequest()
        {
            OutputTrace("Querying ELAN server for regions list...");
            // Sender ID 0 and schema 5 are sent. The answer is parsed by Message_GetListRegions_A.
            return new Message_GetListRegions_Q(0, 5);
        }
        /// <summary>
        /// Convert response message into actual message object depending on its ID
        /// </summary>
        /// <param name="shMessageID">Message ID</param>
        /// <param name="msgSocket">Message buffer</param>
        /// <returns>Converted message or NULL for unrecognized message ID</returns>
        protected override MessageHL UnpackResponse(short shMessageID, byte[] msgSocket)
        {
            // Only a server error or the regions answer is recognised. Other IDs produce null.
            switch (shMessageID)
            {
                case (short)HLM_Message.HL_MESSAGE_SERVERERROR:
                    return new Message_ServersoftError(msgSocket);
                case (short)HLM_Message.HL_MESSAGE_GETLIST_REGIONS_A:
                    return new Message_GetListRegions_A(msgSocket);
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
            Message_GetListRegions_A msg = msgA as Message_GetListRegions_A;
            bResponseReceived = true;

            // Filter "UNKNOWN" region out
			List<RegionDef> lstRegions = new List<RegionDef>();
            foreach (RegionDef region in msg.Regions)
                if (region.Name != "UNKNOWN")
					lstRegions.Add(region);
            // Regions is a new array, so changes to it do not affect the message's own list.
            regions = lstRegions.ToArray();
        }

    }
}
