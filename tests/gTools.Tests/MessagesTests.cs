/*
 * Packs a server error message, increments the byte at index 4, and expects rebuilding a message
 * from those bytes to throw.
 */
using System;
using HLUtilities;
using Xunit;

namespace gTools.Tests
{
    public class MessagesTests
    {
        [Fact]
        public void AMessageWhoseLengthDoesNotMatchItsDataIsRefused()
        {
            byte[] packed = new Message_ServersoftError(3, "no such user").PackMessage();
            packed[4]++;
            Assert.Throws<Exception>(() => new Message_ServersoftError(packed));
        }
    }
}
