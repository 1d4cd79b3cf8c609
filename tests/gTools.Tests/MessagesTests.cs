using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using HLUtilities;
using HLUserRegistration;
using Xunit;

namespace gTools.Tests
{
    public class MessagesTests
    {
        [Fact]
        public void ServersoftErrorRoundTripAndLengthCheck()
        {
            byte[] packed = new Message_ServersoftError(3, "no such user").PackMessage();
            Message_ServersoftError parsed = new Message_ServersoftError(packed);
            Assert.Equal(HLM_Message.HL_MESSAGE_SERVERERROR, parsed.MessageID);
            Assert.Equal(3, parsed.SenderID);
            Assert.Equal("no such user", parsed.ErrorDescription);
            packed[4]++;
            Assert.Throws<Exception>(() => new Message_ServersoftError(packed));
        }

        [Fact]
        public void LoginMessagesRoundTrip()
        {
            Assert.Equal("challenge-123", new Message_ChallengeString_A(new Message_ChallengeString_A(0, "challenge-123").PackMessage()).ChallengeStr);
            byte[] q = new Message_ChallengeString_Q(0).PackMessage();
            Assert.Equal(q, new Message_ChallengeString_Q(q).PackMessage());

            byte[] key = new RijndaelHL("secret").EncryptString("challenge-123");
            Assert.Equal(16, key.Length);
            Assert.Equal(key, new RijndaelHL("secret").EncryptString("challenge-123"));
            Assert.NotEqual(key, new RijndaelHL("other").EncryptString("challenge-123"));

            byte[] login = new Message_ClientLogin_Q(0, 3, "dealer", key).PackMessage();
            Assert.Equal(HLM_Message.HLM_CLIENTLOGIN_Q, new Message_ClientLogin_Q(login).MessageID);
            Assert.Equal(login, new Message_ClientLogin_Q(login).PackMessage());
            Message_ClientLogin_A answer = new Message_ClientLogin_A(new Message_ClientLogin_A(0, true, key).PackMessage());
            Assert.True(answer.IsLocal);
            Assert.Equal(key, answer.Data);
            Assert.Equal(HLM_Message.HLM_CLIENTLOGINREJECTED_A, new Message_ClientLoginRejected_A(new Message_ClientLoginRejected_A(0).PackMessage()).MessageID);

            Message_GetSystemID_A id = new Message_GetSystemID_A(new Message_GetSystemID_A(0, "00:11:22:33:44:55", "Home", "Main house", "5.2").PackMessage());
            Assert.Equal(HLM_Message.HLM_GETSYSTEMID_ANSWER, id.MessageID);
            Assert.Equal("00:11:22:33:44:55|Home|Main house|5.2", string.Join("|", id.MAC, id.SystemName, id.Description, id.Version));
        }

        [Fact]
        public void RegistrationListsRoundTrip()
        {
            RegionDef[] regions = new Message_GetListRegions_A(new Message_GetListRegions_A(0, 5, new[] { new RegionDef(1, "Europe"), new RegionDef(2, "Asia") }).PackMessage()).Regions;
            Assert.Equal("Europe (#1),Asia (#2)", string.Join(",", (object[])regions));
            CountryDef country = new Message_GetListCountries_A(new Message_GetListCountries_A(0, 5, new[] { new CountryDef(7, 1, "France") }).PackMessage()).Countries[0];
            Assert.Equal(7, country.ID);
            Assert.Equal(1, country.RegionID);
            Assert.Equal("France", country.Name);
            StateDef state = new Message_GetListStates_A(new Message_GetListStates_A(0, 5, new[] { new StateDef(4, "TX", "Texas") }).PackMessage()).States[0];
            Assert.Equal("4 TX Texas", state.ID + " " + state.NameShort + " " + state.NameLong);
            byte[] q = new Message_GetListCountries_Q(0, 5, 1).PackMessage();
            Assert.Equal(q, new Message_GetListCountries_Q(q).PackMessage());
        }

        [Fact]
        public void UserRegistrationRoundTrip()
        {
            UserDef user = new UserDef { ID = 42, NamePC = "PC1", Login = "joe", NameUser = "Joe", Company = "Acme", RegionID = 1, CountryID = 7,
                StreetAddress1 = "1 Main St", City = "Austin", StateUSA = "TX", Zip = 73301, Phone = "555", EMail = "joe@example.com",
                RegistrationDate = new DateTime(2026, 12, 13, 10, 20, 30) };
            UserDef parsed = new Message_GetUserRegistration_A(new Message_GetUserRegistration_A(0, user).PackMessage()).User;
            Assert.Equal("42 PC1 joe Joe Acme 1 7 1 Main St Austin TX 73301 555 joe@example.com",
                string.Join(" ", parsed.ID, parsed.NamePC, parsed.Login, parsed.NameUser, parsed.Company, parsed.RegionID, parsed.CountryID,
                    parsed.StreetAddress1, parsed.City, parsed.StateUSA, parsed.Zip, parsed.Phone, parsed.EMail));
            Assert.Equal(user.RegistrationDate, parsed.RegistrationDate);
            byte[] q = new Message_GetUserRegistration_Q(0, 42, "PC1", "joe").PackMessage();
            Assert.Equal(q, new Message_GetUserRegistration_Q(q).PackMessage());
        }

        [Fact]
        public void SocketConnectionReceivesWholeMessageOverLoopback()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            SocketConnection socket = new SocketConnection("127.0.0.1", (short)port, Encoding.UTF8, 1024, false);
            Assert.True(socket.Connect(5));
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                Assert.Equal(5, socket.Send("HELLO"));
                byte[] hello = new byte[5];
                Assert.Equal(5, peer.GetStream().Read(hello, 0, 5));
                byte[] packed = new Message_ServersoftError(9, "bad request").PackMessage();
                peer.GetStream().Write(packed, 0, 3);
                peer.GetStream().Write(packed, 3, packed.Length - 3);
                short sender, id;
                byte[] received = socket.WaitReceiveMessageHLM(out sender, out id, 5);
                Assert.Equal(9, sender);
                Assert.Equal((short)HLM_Message.HLM_SERVERSOFT_ERROR, id);
                Assert.Equal("bad request", new Message_ServersoftError(received).ErrorDescription);
            }
            socket.Disconnect();
            listener.Stop();
        }
    }
}
