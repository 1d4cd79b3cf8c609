// Stand-in for the vendor's registration server ("Serversoft", reached through Serversoft.dat),
// which is not available. It answers 003_HLUserRegistration's messages: the region, country and
// US state lists from a data file, and get-user and register-user from the users it keeps in a
// users file; the same server is the gateway discovery service (Discovery.cs). A request it cannot
// serve gets the server error answer (18000) with the reason.
// Usage: mono Serversoft.exe [port, 5800] [data file] [users file]; it listens on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HLUtilities;
using HLUserRegistration;

namespace Serversoft
{
    static class Program
    {
        static List<RegionDef> regions = new List<RegionDef>();
        static List<CountryDef> countries = new List<CountryDef>();
        static List<StateDef> states = new List<StateDef>();
        static List<UserDef> users = new List<UserDef>();
        static string usersFile;

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5800;
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "serversoft-data.txt");
            usersFile = args.Length > 2 ? args[2] : "serversoft-users.txt";
            foreach (string[] f in File.ReadAllLines(dataFile).Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split('\t')))
            {
                if (f[0] == "region") regions.Add(new RegionDef(int.Parse(f[1]), f[2]));
                else if (f[0] == "country") countries.Add(new CountryDef(int.Parse(f[1]), int.Parse(f[2]), f[3]));
                else if (f[0] == "state") states.Add(new StateDef(int.Parse(f[1]), f[2], f[3]));
                else if (f[0] == "gateway") Discovery.Gateways.Add(f);
            }
            if (File.Exists(usersFile))
                users.AddRange(File.ReadAllLines(usersFile).Where(l => l != "").Select(ParseUser));
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Serversoft stand-in on 127.0.0.1:{0}: {1} regions, {2} countries, {3} states, {4} users, {5} gateways",
                port, regions.Count, countries.Count, states.Count, users.Count, Discovery.Gateways.Count);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        // Answers each whole message (8-byte header, then the body) until the client closes.
        static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte[] header;
                    while ((header = Read(stream, 8)) != null)
                    {
                        byte[] body = Read(stream, BitConverter.ToInt32(header, 4));
                        if (body == null)
                            break;
                        byte[] answer;
                        try { answer = Answer(header.Concat(body).ToArray()).PackMessage(); }
                        catch (Exception e) { answer = new Message_ServersoftError(0, e.Message).PackMessage(); }
                        stream.Write(answer, 0, answer.Length);
                    }
                }
                catch (IOException) { }
            }
        }

        static byte[] Read(Stream stream, int count)
        {
            if (count < 0 || count > 65536)
                return null;
            byte[] data = new byte[count];
            for (int n = 0, got; n < count; n += got)
                if ((got = stream.Read(data, n, count - n)) == 0)
                    return null;
            return data;
        }

        static MessageHL Answer(byte[] msg)
        {
            HLM_Message id = (HLM_Message)BitConverter.ToInt16(msg, 2);
            Console.WriteLine("{0:T} {1}", DateTime.Now, id);
            switch (id)
            {
                case HLM_Message.HL_MESSAGE_GETLIST_REGIONS_Q:
                    new Message_GetListRegions_Q(msg);
                    return new Message_GetListRegions_A(0, 5, regions.ToArray());
                case HLM_Message.HL_MESSAGE_GETLIST_COUNTRIES_Q:
                    int region = new Message_GetListCountries_Q(msg).RegionID;
                    if (region > 0 && !regions.Exists(r => r.ID == region))
                        throw new Exception("Unknown region " + region + ".");
                    return new Message_GetListCountries_A(0, 5, countries.FindAll(c => region <= 0 || c.RegionID == region).ToArray());
                case HLM_Message.HL_MESSAGE_GETLIST_STATES_Q:
                    new Message_GetListStates_Q(msg);
                    return new Message_GetListStates_A(0, 5, states.ToArray());
                case HLM_Message.HL_MESSAGE_GETUSER_REG_Q:
                    Message_GetUserRegistration_Q q = new Message_GetUserRegistration_Q(msg);
                    lock (users)
                    {
                        UserDef user = Find(q.UserID, q.NamePC, q.Login);
                        if (user == null && q.UserID > 0)
                            throw new Exception("No user " + q.UserID + " is registered.");
                        // No record for this PC and login: the answer carries ID -1.
                        return new Message_GetUserRegistration_A(0, user ?? new UserDef() { NamePC = q.NamePC, Login = q.Login });
                    }
                case HLM_Message.HL_MESSAGE_REGISTERUSER_Q:
                    return new Message_RegisterUser_A(0, 5, Register(new Message_RegisterUser_Q(msg).User));
                default:
                    MessageHL discovery = Discovery.Answer((short)id, new BinaryReader(new MemoryStream(msg, 8, msg.Length - 8)));
                    if (discovery == null)
                        throw new Exception("Unknown message " + (short)id + ".");
                    return discovery;
            }
        }

        // By ID when one is given, else by PC name and login.
        static UserDef Find(int id, string namePC, string login)
        {
            return users.Find(u => id > 0 ? u.ID == id : u.NamePC == namePC && u.Login == login);
        }

        // Checks the record, then stores it as a new user or over the one it names; returns the ID.
        static int Register(UserDef user)
        {
            CountryDef country = countries.Find(c => c.ID == user.CountryID);
            if (user.NameUser.Trim() == "")
                throw new Exception("The name is missing.");
            if (!user.EMail.Contains("@"))
                throw new Exception("The e-mail address is not valid.");
            if (country == null || country.RegionID != user.RegionID)
                throw new Exception("Choose a region and a country of that region.");
            if (user.StateUSA != "" && !states.Exists(s => s.NameShort == user.StateUSA))
                throw new Exception("Unknown US state " + user.StateUSA + ".");
            lock (users)
            {
                UserDef old = Find(user.ID, user.NamePC, user.Login);
                if (old == null && user.ID > 0)
                    throw new Exception("No user " + user.ID + " is registered.");
                users.Remove(old);
                user.ID = old != null ? old.ID : users.Select(u => u.ID).DefaultIfEmpty(1000).Max() + 1;
                user.RegistrationDate = old != null ? old.RegistrationDate : DateTime.Now;
                users.Add(user);
                File.WriteAllLines(usersFile, users.Select(FormatUser));
                Console.WriteLine("registered user {0}: {1} <{2}> ({3}\\{4})", user.ID, user.NameUser, user.EMail, user.NamePC, user.Login);
                return user.ID;
            }
        }

        // The users file: one user a line, tab-separated fields in the order of UserDef.
        static string FormatUser(UserDef u)
        {
            return string.Join("\t", new object[] { u.ID, u.NamePC, u.Login, u.NameUser, u.Company, u.RegionID, u.CountryID,
                u.StreetAddress1, u.StreetAddress2, u.City, u.StateUSA, u.StateProvince, u.Zip, u.PostalCode, u.Phone, u.EMail,
                u.RegistrationDate.ToString("s") }.Select(v => v.ToString().Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ')));
        }

        static UserDef ParseUser(string line)
        {
            string[] f = line.Split('\t');
            return new UserDef()
            {
                ID = int.Parse(f[0]), NamePC = f[1], Login = f[2], NameUser = f[3], Company = f[4], RegionID = int.Parse(f[5]),
                CountryID = int.Parse(f[6]), StreetAddress1 = f[7], StreetAddress2 = f[8], City = f[9], StateUSA = f[10],
                StateProvince = f[11], Zip = int.Parse(f[12]), PostalCode = f[13], Phone = f[14], EMail = f[15],
                RegistrationDate = DateTime.Parse(f[16], CultureInfo.InvariantCulture)
            };
        }
    }
}
