// Stand-in for the maker's ElanCommunicationSystem library: the link to an IRL1 IR learner,
// written from the project's callers (gTools TIRCommand_Captured, IRL1 path). It opens no port and
// talks to no device, so every poll answers false ("no device") and no token is ever received.
using System.Collections.Generic;

namespace ElanCommunicationSystem
{
    public static class SerialDefines
    {
        // Address of the directly attached learner; the real value is not known from the callers.
        public const uint VN_ADDRESS_DRCT = 0;
    }

    /// <summary>One received token; VnData is its value.</summary>
    public class VnMessage
    {
        public int VnData;
    }

    /// <summary>The tokens decoded from the learner's last reply.</summary>
    public class CommCodec
    {
        public readonly List<VnMessage> Tokens = new List<VnMessage>();
    }

    public class ElanCommObject
    {
        public readonly CommCodec CommCodec = new CommCodec();

        public bool FlashVersionPoll(uint address, uint count, int timeoutMs) { return false; }

        public bool RomVersionPoll(uint address, uint count, int timeoutMs) { return false; }
    }
}
