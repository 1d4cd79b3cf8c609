/*
 * Declares two numeric message codes and the delegate signatures that callbacks for messages,
 * thread closure, tracing and socket data or status must match.
 */
namespace SyroTix
{
    public enum HLM
    {
        HLM_ADD_CLIENT51Q = 18503,
        HLM_ADD_CLIENT51A = 18504
    }

    /// <summary>
    /// Message_Delegate and Sink_Delegate have the same signature, so any method that fits one also
    /// fits the other.
    /// </summary>
    public delegate void Message_Delegate(CHLMSG message);
    public delegate void Sink_Delegate(CHLMSG message);

    public delegate void ThreadClosed_Delegate();
    public delegate void TraceProducers_Delegate(int address, string name, bool on);
    public delegate void SocketDataRec_Delegate(byte[] bytes, int recv);
    public delegate void SocketMessage_Delegate(ConnectionStates status);
}
