using System;
using System.Collections.Generic;
using HLUtilities;

namespace HLUserRegistration
{
    /// <summary>
    /// Get states list from ELAN server
    /// </summary>
    internal class CommunicatorServersoft_GetListStates : CommunicatorServersoft
    {
        #region Internal operational data

        private bool bResponseReceived;
        private StateDef[] states;

        /// <summary>
        /// Check whether answer is received
        /// </summary>
        public bool ResponseReceived { get { return bResponseReceived; } }

        /// <summary>
        /// List of states received from the server
        /// </summary>
        public StateDef[] States { get { return states; } }

        public CommunicatorServersoft_GetListStates(CallbackTraceOutput outputTrace, CallbackTraceOutput outputError, CallbackDone callbackDone)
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
            OutputTrace("Querying ELAN server for USA states list...");
            // Sender ID 0 and data schema 5 go in the query. The server replies with a state list
            // in the layout that Message_GetListStates_A reads.
            return new Message_GetListStates_Q(0, 5);
        }
        /// <summary>
        /// Convert response message into actual message object depending on its ID
        /// </summary>
        /// <param name="shMessageID">Message ID</param>
        /// <param name="msgSocket">Message buffer</param>
        /// <returns>Converted message or NULL for unrecognized message ID</returns>
        protected override MessageHL UnpackResponse(short shMessageID, byte[] msgSocket)
        {
            // Only a server error or the states answer is recognised. Any other ID yields null,
            // which the base class treats as an unrecognised message.
            switch (shMessageID)
            {
                case (short)HLM_Message.HL_MESSAGE_SERVERERROR:
                    return new Message_ServersoftError(msgSocket);
                case (short)HLM_Message.HL_MESSAGE_GETLIST_STATES_A:
                    return new Message_GetListStates_A(msgSocket);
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
            // ProcessResponse expects the Message_GetListStates_A produced by UnpackResponse for
            // the matching answer ID.
            Message_GetListStates_A msg = msgA as Message_GetListStates_A;
            // Set the flag before storing the list, so callers can test ResponseReceived first and
            // then read States.
            bResponseReceived = true;
            states = msg.States;
        }

    }
}
