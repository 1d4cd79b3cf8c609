/*
 * Builds the table of named remote-control commands and publishes it to UI lists, name/ID lookups
 * and an SQL insert script. It also holds a TCP client, a serial-port lister and a binary file
 * helper. CUniversalCommands fills its list once in the constructor through RegisterUniversal,
 * which numbers entries from a running counter, then sorts them by name with
 * CUniversalCommand.CompareTo. gSocketClient works only through asynchronous callbacks:
 * ConnectClient starts a connect, Connected starts the receive loop, and results come back through
 * its two events. CHLFile keeps one open stream, and each Read method expects the bytes its
 * matching Write method produced, in the same order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Docking;
using Crownwood.DotNetMagic.Menus;
using Crownwood.DotNetMagic.Forms;
using System.IO;
using GalbeTo;

namespace SyroTix
{
	/// <summary>
	/// Owns the command table; every public member here reads the list that the constructor builds
	/// and never changes it afterwards.
	/// </summary>
	public class CUniversalCommands
	{
		/// <summary>
		/// Returns the largest ID in the table, not the number of entries; with the table built
		/// below that is 32767, from " &lt;None&gt;".
		/// </summary>
		public int NUniversalCommands
		{
			get
			{
				int	iN = 0;

				foreach( CUniversalCommand cUniCommand in m_UniversalCommands )
				{
					if ( cUniCommand.ID > iN )
						iN = cUniCommand.ID;
				}
				
				return ( iN );
			}
		}
		/// <summary>
		/// After the constructor this list is sorted by Name, so the tree and combo box show
		/// commands alphabetically, not in registration order.
		/// </summary>
		private	List<CUniversalCommand>	m_UniversalCommands = new List<CUniversalCommand>();
        /// <summary>
        /// Next ID handed out when an entry is registered with ID 0; each registration sets it to
        /// the entry's ID plus one.
        /// </summary>
        private int                     m_iNext = 1000;

		public CUniversalCommands()
		{
            InitializeUniversalCommands();
            // Sorting happens after every entry is registered, because registration order drives
            // the automatic numbering and must not change.
            m_UniversalCommands.Sort();
		}

        private void InitializeUniversalCommands()
        {
            // Resetting the counter makes the numbering start from the same point every time this
            // method runs.
            m_iNext = 1000;

            // An explicit ID starts a numbered block: "Power On" gets 1000, "Power Off" 1001,
            // "Power Cycle" 1002 and "Play" 1003, since ID 0 means "take the next number".
            RegisterUniversal("Power On", 1000);
            RegisterUniversal("Power Off");
            RegisterUniversal("Power Cycle");
            // The third argument is stored as the command's CmdKey and is written out by Write; it
            // does not affect the ID numbering.
            RegisterUniversal("Play", 0, 1852);
            RegisterUniversal("Stop", 0, 1853);
            RegisterUniversal("Skip Forward", 0, 1854);
            RegisterUniversal("Skip Back", 0, 1855);
            RegisterUniversal("Fast Forward", 0, 1856);
            RegisterUniversal("Rewind", 0, 1857);
            RegisterUniversal("Pause", 0, 1858);
            // This starts a new block at 1100, so the entries from "Last Play" to "Direct" take
            // IDs 1100 to 1137.
            RegisterUniversal("Last Play", 1100);
            RegisterUniversal("Subtitle");
            RegisterUniversal("Setup");
            RegisterUniversal("Top Menu", 0, 1862);
            RegisterUniversal("Menu", 0, 1863);
            RegisterUniversal("Up", 0, 1864);
            RegisterUniversal("Down", 0, 1865);
            RegisterUniversal("Left", 0, 1866);
            RegisterUniversal("Right", 0, 1867);
            RegisterUniversal("Enter", 0, 1868);
            RegisterUniversal("Return", 0, 1869);
            RegisterUniversal("Audio");
            RegisterUniversal("Random");
            RegisterUniversal("Open/Close");
            RegisterUniversal("Angle");
            RegisterUniversal("Start");
            RegisterUniversal("Select", 0, 1899);
            RegisterUniversal("Clear", 0, 1845);
            RegisterUniversal("Save");
            RegisterUniversal("Options", 0, 1914);
            RegisterUniversal("Library");
            RegisterUniversal("Now Playing");
            RegisterUniversal("Add");
            RegisterUniversal("Delete");
            RegisterUniversal("Help");
            RegisterUniversal("List");
            RegisterUniversal("Mark");
            RegisterUniversal("Memory");
            RegisterUniversal("Next");
            RegisterUniversal("Preset");
            RegisterUniversal("Preset Next");
            RegisterUniversal("Preset Prev");
            RegisterUniversal("Previous");
            RegisterUniversal("Program");
            RegisterUniversal("Recall");
            RegisterUniversal("Shift");
            RegisterUniversal("Cancel");
            RegisterUniversal("Direct");
            // "Digit 1" restarts numbering at 1200, so the digits and the entries after them up to
            // "Digit +100" take IDs 1200 to 1213.
            RegisterUniversal("Digit 1", 1200, 1875);
            RegisterUniversal("Digit 2", 0, 1876);
            RegisterUniversal("Digit 3", 0, 1877);
            RegisterUniversal("Digit 4", 0, 1878);
            RegisterUniversal("Digit 5", 0, 1879);
            RegisterUniversal("Digit 6", 0, 1880);
            RegisterUniversal("Digit 7", 0, 1881);
            RegisterUniversal("Digit 8", 0, 1882);
            RegisterUniversal("Digit 9", 0, 1883);
            RegisterUniversal("Digit +10");
            RegisterUniversal("Digit 0", 0, 1874);
            RegisterUniversal("Digit #");
            RegisterUniversal("Digit *");
            RegisterUniversal("Digit +100");
            RegisterUniversal("Search", 1300);
            RegisterUniversal("Display");
            RegisterUniversal("Repeat");
            RegisterUniversal("Step");
            RegisterUniversal("Step Back");
            RegisterUniversal("Slow");
            RegisterUniversal("Slow Back");
            RegisterUniversal("Zoom Up");
            RegisterUniversal("Zoom Down");
            RegisterUniversal("Progressive");
            RegisterUniversal("Video On/Off");
            RegisterUniversal("X2");
            RegisterUniversal("Home", 0, 1937);
            RegisterUniversal("BonusView");
            RegisterUniversal("DVD Menu");
            RegisterUniversal("Format");
            RegisterUniversal("Pop Up Menu");
            RegisterUniversal("Rental Slot");
            RegisterUniversal("Speed");
            RegisterUniversal("Title");
            RegisterUniversal("Zoom Toggle");
            RegisterUniversal("Volume Up", 1400);
            RegisterUniversal("Volume Down");
            RegisterUniversal("Mute Toggle");
            RegisterUniversal("Source Next", 1500);
            RegisterUniversal("Source Prev");
            // CmdKey values can repeat: "Track Next" and "Skip Forward" both carry 1854, and
            // "Track Prev" and "Skip Back" both carry 1855, while their IDs stay distinct.
            RegisterUniversal("Track Next", 1600, 1854);
            RegisterUniversal("Track Prev", 0, 1855);
            // The block from "Info" to "Aspect Auto" has sixty entries and runs from 1700 to 1759,
            // which stays below the 1800 block that follows.
            RegisterUniversal("Info", 1700);
            RegisterUniversal("Guide");
            RegisterUniversal("Channel Up");
            RegisterUniversal("Channel Down");
            RegisterUniversal("Back");
            RegisterUniversal("Record");
            RegisterUniversal("Live TV");
            RegisterUniversal("Instant Replay", 0, 1949);
            RegisterUniversal("Advance", 0, 1950);
            RegisterUniversal("Thumbs Down");
            RegisterUniversal("Thumbs Up");
            RegisterUniversal("Page Up", 0);
            RegisterUniversal("Page Down", 0);
            RegisterUniversal("On Demand", 0);
            RegisterUniversal("DVR List", 0);
            RegisterUniversal("Last", 0);
            RegisterUniversal("Exit", 0);
            RegisterUniversal("A", 0);
            RegisterUniversal("B", 0);
            RegisterUniversal("C", 0);
            RegisterUniversal("Red", 0, 1938);
            RegisterUniversal("Green", 0, 1939);
            RegisterUniversal("Blue", 0, 1940);
            RegisterUniversal("Yellow", 0, 1941);
            RegisterUniversal("Digit -", 0);
            RegisterUniversal("Day +", 0);
            RegisterUniversal("Day -", 0);
            RegisterUniversal("Aspect 16:9", 0);
            RegisterUniversal("Aspect 4:3", 0);
            RegisterUniversal("Active");
            RegisterUniversal("Circle");
            RegisterUniversal("D");
            RegisterUniversal("Diamond");
            RegisterUniversal("Favorites");
            RegisterUniversal("Recorded TV");
            RegisterUniversal("Set");
            RegisterUniversal("Settings");
            RegisterUniversal("Square");
            RegisterUniversal("Triangle");
            RegisterUniversal("Widgets");
            RegisterUniversal("X");
            RegisterUniversal("Y");
            RegisterUniversal("Dish");
            RegisterUniversal("DirecTV");
            RegisterUniversal("Aspect Toggle");
            RegisterUniversal("Brightness");
            RegisterUniversal("Closed Caption");
            RegisterUniversal("Picture");
            RegisterUniversal("PIP");
            RegisterUniversal("PIP Channel Up");
            RegisterUniversal("PIP Channel Down");
            RegisterUniversal("PIP Off");
            RegisterUniversal("PIP On");
            RegisterUniversal("PIP Position");
            RegisterUniversal("PIP Swap");
            RegisterUniversal("SAP");
            RegisterUniversal("Timer");
            RegisterUniversal("View");
            RegisterUniversal("TiVo");
            RegisterUniversal("Aspect Auto");
            RegisterUniversal("Disc 1", 1800);
            RegisterUniversal("Disc 2");
            RegisterUniversal("Disc 3");
            RegisterUniversal("Disc 4");
            RegisterUniversal("Disc 5");
            RegisterUniversal("Disc 6");
            RegisterUniversal("Disc -");
            RegisterUniversal("Disc +");
            // This block continues through the source loop and the tone entries below: "Seek Up"
            // is 1916, the loop uses 1917 to 1948, and "TV/Video" ends at 1954.
            RegisterUniversal("Band AM", 1900);
            RegisterUniversal("Band FM");
            RegisterUniversal("Source Video 1");
            RegisterUniversal("Source Video 2");
            RegisterUniversal("Source Video 3");
            RegisterUniversal("Source CD");
            RegisterUniversal("Source DVD");
            RegisterUniversal("Source Satellite");
            RegisterUniversal("Source Component 1");
            RegisterUniversal("Source Component 2");
            RegisterUniversal("Source Component 3");
            RegisterUniversal("Source TiVo");
            RegisterUniversal("Standby");
            RegisterUniversal("Tune Down");
            RegisterUniversal("Tune Up");
            RegisterUniversal("Seek Down");
            RegisterUniversal("Seek Up");

            int i = 0;

            // Registers thirty-two numbered sources named "Source # 01" to "Source # 32"; the d2
            // format pads the number to two digits.
            for (i = 0; i < 32; ++i)
            {
                string sUC_SRC = String.Format("Source # {0:d2}", i + 1);

                RegisterUniversal(sUC_SRC);
            }

            RegisterUniversal("Band Toggle");
            RegisterUniversal("Bass -");
            RegisterUniversal("Bass +");
            RegisterUniversal("Treble -");
            RegisterUniversal("Treble +");
            RegisterUniversal("TV/Video");
            RegisterUniversal("My Music", 2000);
            RegisterUniversal("My TV");
            RegisterUniversal("My Pictures");
            RegisterUniversal("My Videos");
            RegisterUniversal("More");

            // The on-screen commands run in one block from 2100 ("OSD:Up") to 2142 ("OSD:Channel
            // Down").
            RegisterUniversal("OSD:Up", 2100);
            RegisterUniversal("OSD:Down");
            RegisterUniversal("OSD:Left");
            RegisterUniversal("OSD:Right");
            RegisterUniversal("OSD:OK");
            RegisterUniversal("OSD:Toggle UI");
            RegisterUniversal("OSD:Play");
            RegisterUniversal("OSD:Add");
            RegisterUniversal("OSD:Digit0");
            RegisterUniversal("OSD:Digit1");
            RegisterUniversal("OSD:Digit2");
            RegisterUniversal("OSD:Digit3");
            RegisterUniversal("OSD:Digit4");
            RegisterUniversal("OSD:Digit5");
            RegisterUniversal("OSD:Digit6");
            RegisterUniversal("OSD:Digit7");
            RegisterUniversal("OSD:Digit8");
            RegisterUniversal("OSD:Digit9");
            RegisterUniversal("OSD:Volume Up");
            RegisterUniversal("OSD:Volume Down");
            RegisterUniversal("OSD:Last");
            RegisterUniversal("OSD:Menu");
            RegisterUniversal("OSD:Guide");
            RegisterUniversal("OSD:Enter");
            RegisterUniversal("OSD:Mute");
            RegisterUniversal("OSD:Power");
            RegisterUniversal("OSD:Clear");
            RegisterUniversal("OSD:Exit");
            RegisterUniversal("OSD:Live");
            RegisterUniversal("OSD:Info");
            RegisterUniversal("OSD:PageUp");
            RegisterUniversal("OSD:PageDn");
            RegisterUniversal("OSD:List");
            RegisterUniversal("OSD:Shuffle");
            RegisterUniversal("OSD:Rewind");
            RegisterUniversal("OSD:Fast Fwd");
            RegisterUniversal("OSD:Pause");
            RegisterUniversal("OSD:Prev");
            RegisterUniversal("OSD:Next");
            RegisterUniversal("OSD:Stop");
            RegisterUniversal("OSD:Record");
            RegisterUniversal("OSD:Channel Up");
            RegisterUniversal("OSD:Channel Down");

            // Gives each user slot a fixed ID from 2200 ("User 1") to 2219 ("User 20"); the plain
            // d format does not pad the number.
            for (i = 0; i < 20; ++i)
            {
                string sUC_SRC = String.Format("User {0:d}", i + 1);

                RegisterUniversal(sUC_SRC, 2200 + i);
            }

            // 32767 is also the value GetCommand(string) returns when no name matches, so an
            // unknown name and this entry share one ID. The leading space is part of the name, so
            // lookups must include it.
            RegisterUniversal(" <None>", 32767);
        }

        /// <summary>
        /// The short overloads pass 0 for the missing ID and CmdKey, which leads to automatic
        /// numbering and a CmdKey of 0.
        /// </summary>
        void RegisterUniversal(string sCommand)
        {
            RegisterUniversal(sCommand, 0);
        }

        void RegisterUniversal(string sCommand, int iID)
        {
            RegisterUniversal(sCommand, iID, 0);
        }

        /// <summary>
        /// An ID of 0 is replaced by m_iNext. Nothing checks for duplicate IDs or names; the blocks
        /// above stay apart only because each explicit start is high enough.
        /// </summary>
        void RegisterUniversal(string sCommand, int iID, int iCmdKey)
        {
            if (iID == 0)
            {
                iID = m_iNext;
            }

            m_UniversalCommands.Add(new CUniversalCommand(sCommand, iID, iCmdKey));

            // Setting the counter from the ID actually used, not just incrementing it, is what
            // lets an explicit ID restart the sequence for the entries after it.
            m_iNext = iID + 1;
        }

		public void SetupUniversalCommands( TreeControl tc_tree )
		{
			// The tree is cleared first, so calling this again replaces the nodes instead of
			// adding a second copy.
			tc_tree.Nodes.Clear();

			foreach( CUniversalCommand cUniCommand in m_UniversalCommands )
			{
				Node						pNode;

				// Node text shows the ID in angle brackets before the name, for example "<1000>
				// Power On", with two spaces before the name.
				pNode = new Node( "<" + cUniCommand.ID.ToString() + ">  " + cUniCommand.Name );

				// The command object is kept in Tag, so code that handles a selected node can read
				// the ID, name and CmdKey without parsing the text.
				pNode.Tag = cUniCommand;

				tc_tree.Nodes.Add( pNode );
			}
		}
        public void SetupUniversalCommands(ComboBox cb_comboBox)
        {
            cb_comboBox.Items.Clear();

            foreach (CUniversalCommand cUniCommand in m_UniversalCommands)
            {
                // Only names are added, in the list's sorted order; a selected name maps back to
                // its ID through GetCommand(string).
                cb_comboBox.Items.Add(cUniCommand.Name);
            }
        }

		/// <summary>
		/// Linear search by exact, case-sensitive name. The ushort cast is lossless because every
		/// ID registered here lies between 1000 and 32767.
		/// </summary>
		public ushort GetCommand( string name )
		{
			foreach( CUniversalCommand cUniCommand in m_UniversalCommands )
			{
				if ( cUniCommand.Name == name )
					return ( (ushort)cUniCommand.ID );
			}
		
			// A missing name falls back to 32767, the ID of " <None>".
			return ( 32767 );
		}

		/// <summary>
		/// Reverse lookup by ID, again a linear search; the first match in sorted order wins, and
		/// "Unknown" is returned when nothing matches.
		/// </summary>
		public string GetCommand( int id )
		{
			foreach( CUniversalCommand cUniCommand in m_UniversalCommands )
			{
				if ( cUniCommand.ID == id )
					return ( cUniCommand.Name );
			}
		
			return ( "Unknown" );
		}

		/// <summary>
		/// Dumps the table as SQL INSERT statements, one per command, with the values in the order
		/// ID, CmdKey, Name.
		/// </summary>
		public void Write()
		{
			FileStream					fs_stream = null;

			// FileMode.Create truncates an existing file, so each call rewrites the whole script.
			fs_stream = new FileStream( "c:\\UniversalCodes.sql", FileMode.Create, FileAccess.ReadWrite, FileShare.None );

			foreach( CUniversalCommand cUniCommand in m_UniversalCommands )
			{
				string					sz;

				// Doubling single quotes keeps names valid inside the SQL string literal. Each
				// statement ends with a bare carriage return and no line feed.
				sz = "INSERT INTO M_universalcodes VALUES(" + cUniCommand.ID.ToString() + "," + cUniCommand.CmdKey.ToString() + ",'" + cUniCommand.Name.Replace( "'", "''" ) + "');\r";

				char[] chars = sz.ToCharArray();

				foreach( char c in chars )
				{
					// Each char is written low byte first, then high byte, so the file is UTF-16
					// little-endian text with no byte-order mark.
					fs_stream.WriteByte( (byte)( c & 0xFF ) );
					fs_stream.WriteByte( (byte)( c >> 8& 0xFF ) );
				}
			}

			if( fs_stream != null )
				fs_stream.Close();
		}
	}
    /// <summary>
    /// Asynchronous TCP client: every network step finishes on a callback, and results reach the
    /// caller only through SocketStatus_Event and SocketDataRec_Event, which run on the callback
    /// thread rather than the caller's.
    /// </summary>
    public class gSocketClient : IDisposable
    {
        public event SocketMessage_Delegate SocketStatus_Event;
        public event SocketDataRec_Delegate SocketDataRec_Event;

        public string Password
        {
            get
            {
                return _Password;
            }
        }

        /// <summary>
        /// Stored by ConnectClient and only exposed through Password; nothing in this class sends
        /// it.
        /// </summary>
        private string _Password;
        public bool IsConnected
        {
            get
            {
                // False both before the first connect completes and after the socket closes,
                // because clientSocket is assigned only inside the Connected callback.
                return clientSocket != null && clientSocket.Connected;
            }
        }

        /// <summary>
        /// Receive length passed to each BeginReceive; it must not exceed the length of recData.
        /// </summary>
        private int size = 4096;
        private byte[] recData = new byte[4096];
        private System.Net.Sockets.Socket clientSocket;

        public gSocketClient()
        {
        }

        public gSocketClient(string hostName, int port, string password)
        {
            ConnectClient(hostName, port, password);
        }

        public bool ConnectClient(string hostName, int port, string password)
        {
            // result is true if a thread is started to connect to server
            bool result = false;
            _Password = password;
            // A new connect starts only when there is no socket yet or the last one is no longer
            // connected; otherwise the method returns false and nothing happens.
            if (clientSocket == null || !clientSocket.Connected)
            {
                System.Net.Sockets.Socket socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, 
                    System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);

                // IPAddress.Parse accepts only a numeric address, so a host name here throws
                // FormatException to the caller instead of being resolved.
                System.Net.IPEndPoint ipEnd = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(hostName), port);

                // The new socket travels as the async state; it becomes clientSocket only when the
                // Connected callback runs.
                socket.BeginConnect(ipEnd, new AsyncCallback(Connected), socket);

                // True means the attempt was started, not that it succeeded; the outcome arrives
                // later as a Connected or Disconnected status event.
                result = true;
            }

            // socket not created successful; return false
            return result;
        }

        public void DisconnectClient()
        {
            // close socket if connected
            if (clientSocket != null && clientSocket.Connected)
            {
                // Only a connected socket is closed. A failed receive or close does not raise
                // SocketStatus_Event here.
                clientSocket.Close();
            }
        }

        /// <summary>
        /// ASCII encoding turns any character outside the 0 to 127 range into '?'. The send is
        /// queued and the method returns at once; send errors are absorbed in SendData.
        /// </summary>
        public bool Send(string message)
        {
            // if socket connected
            if (clientSocket != null && clientSocket.Connected)
            {
                // convert message into byte array
                byte[] sendBytes = System.Text.ASCIIEncoding.ASCII.GetBytes(message);

                // send byte array
                clientSocket.BeginSend(sendBytes, 0, sendBytes.Length, System.Net.Sockets.SocketFlags.None,
                    new AsyncCallback(SendData), clientSocket);

                return true;
            }

            // socket is not connected; return false
            return false;
        }

        /// <summary>
        /// Sends the array without copying it first, so the caller should not change the array
        /// until the asynchronous send has finished.
        /// </summary>
        public bool Send(byte[] sendBytes)
        {
            // if socket connected
            if (clientSocket != null && clientSocket.Connected)
            {
                // send byte array
                clientSocket.BeginSend(sendBytes, 0, sendBytes.Length, System.Net.Sockets.SocketFlags.None,
                    new AsyncCallback(SendData), clientSocket);

                return true;
            }

            // socket is not connected; return false
            return false;
        }

        // if socket connects with server
        private void Connected(IAsyncResult iar)
        {
            // cast async state to socket
            clientSocket = (System.Net.Sockets.Socket)iar.AsyncState;
            // A failed connect is caught here; it closes the socket and reports Disconnected.
            try
            {
                // complete the connection to the server
                clientSocket.EndConnect(iar);

                // start receiving incoming data
                clientSocket.BeginReceive(recData, 0, size, System.Net.Sockets.SocketFlags.None,
                    new AsyncCallback(ReceiveData), clientSocket);

                // Receiving is armed before subscribers are told Connected, so data that arrives
                // right after the handshake is already being read.
                if (SocketStatus_Event != null)
                {
                    SocketStatus_Event(ConnectionStates.Connected);
                }
            }
            catch (System.Net.Sockets.SocketException)
            {
                // Only SocketException is caught; after a failed connect the socket is closed and
                // subscribers get Disconnected, but clientSocket still refers to that closed
                // socket.
                clientSocket.Close();
                if (SocketStatus_Event != null)
                {
                    SocketStatus_Event(ConnectionStates.Disconnected);
                }
            }
        }

        // if data is received
        private void ReceiveData(IAsyncResult iar)
        {
            try
            {
                // Locking serializes receive callbacks on this instance, so one event call
                // finishes before the next buffer is handled.
                lock (this)
                {
                    System.Net.Sockets.Socket remote = (System.Net.Sockets.Socket)(iar.AsyncState);
                    // EndReceive gives the number of bytes actually read into recData, which can
                    // be fewer than the buffer holds.
                    int recv = remote.EndReceive(iar);
                    // if any data exists
                    if (recv > 0 && SocketDataRec_Event != null)
                    {
                        // Copies the whole 4096-byte buffer, not just the received bytes, so
                        // handlers must read only the first recv entries; for example, a 10-byte
                        // message gives a 4096-byte array with recv = 10.
                        byte[] recvBytes = new byte[recData.Length];
                        for (int i = 0; i < recData.Length; i++)
                        {
                            recvBytes[i] = recData[i];
                        }

                        // Handing over a copy lets the next receive reuse recData while the
                        // handler still holds the earlier data.
                        SocketDataRec_Event(recvBytes, recv);
                    }

                    // Re-arming the receive keeps the loop going. Any exception above is swallowed
                    // by the empty catch, and the loop then stops because no new receive is
                    // started.
                    clientSocket.BeginReceive(recData, 0, size, System.Net.Sockets.SocketFlags.None,
                        new AsyncCallback(ReceiveData), clientSocket);
                }
            }
            catch
            {
            }
        }

        // end sending message to server
        private void SendData(IAsyncResult iar)
        {
            // The socket comes from the async state that BeginSend was given, which is
            // clientSocket at the time of the send.
            System.Net.Sockets.Socket remote = (System.Net.Sockets.Socket)iar.AsyncState;
            try
            {
                // Send failures are dropped silently; the caller has already received true from
                // Send.
                remote.EndSend(iar);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposing only closes a connected socket; a connect still pending when Dispose runs is
        /// not cancelled.
        /// </summary>
        public void Dispose()
        {
            if (clientSocket != null && clientSocket.Connected)
                DisconnectClient();
        }
    }

    //
    //  CHLFindPort
    //
    public class CHLFindPort
    {
        /// <summary>
        /// Filled by FindComPort and empty until it is first called.
        /// </summary>
        public List<string> Ports;

        public CHLFindPort()
        {
            Ports = new List<string>();
        }

        public void FindComPort()
        {
            // Clearing first means each scan replaces the earlier result instead of adding to it.
            Ports.Clear();

            Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
            // The operating system lists present serial devices under this key; if the key is
            // absent the method leaves Ports empty.
            hklm = hklm.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM");
            if (hklm != null)
            {
                string[] s = hklm.GetValueNames();
                for (int i = 0; i < s.Length; i++)
                {
                    // Each registry value's data, such as "COM3", is kept when it starts with
                    // "COM"; the value names themselves are not used.
                    if ((hklm.GetValue(s[i]).ToString()).StartsWith("COM"))
                    {
                        Ports.Add(hklm.GetValue(s[i]).ToString());
                    }
                }
            }
        }

    }

    
    //
    // CHLFile
    //
    //

    public class CHLFile
    {
        /// <summary>
        /// The single stream used by every Read and Write method; each Open call replaces it.
        /// </summary>
        FileStream fileStream;

        //
        //  OpenRead
        //  
        // Open a file for reading.  Returns true if the file opened.
        //
        public bool OpenRead(string filename)
        {
            // Closes any earlier stream first, so each instance works with one file at a time.
            Close();

            // FileMode.Open throws when the file does not exist, so a missing file is reported by
            // an exception, not by false.
            fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.None);

            // An empty file returns false, but the stream stays assigned and open until Close or
            // the next Open.
            if (fileStream != null && fileStream.Length > 0)
            {
                fileStream.Seek(0, SeekOrigin.Begin);

                return true;
            }

            return false;
        }

        //
        //  OpenWrite
        //
        // Open a file for writing.  Returns true if the file opened.  If the file
        // didn't exist before, it'll create it.
        //
        public bool OpenWrite(string filename)
        {
            // Closes any stream that is open before the new file is opened.
            Close();

            // Creates any missing parent folders, since opening a FileStream in a folder that does
            // not exist would fail.
            MakeSureFoldersExist(filename);

            // Determine if file exists
            if (File.Exists(filename) == true)
            {
                // File exists
                fileStream = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            }
            else
            {
                // File does not exist; create new file
                try
                {
                    // A failure while creating the new file is swallowed, leaving fileStream as it
                    // was before this call.
                    fileStream = new FileStream(filename, FileMode.CreateNew, FileAccess.Write, FileShare.None, 4096, false);
                }

                catch
                {

                }
            }

            // Success is judged only by fileStream being non-null after the open attempt.
            if (fileStream != null)
            {


                return true;
            }

            return false;
        }

        //
        // Close
        //
        // Close a file that was opened for reading or writing.
        //
        public void Close()
        {
            // The field is not cleared, so after Close it still refers to the closed stream.
            if (fileStream != null)
            {
                fileStream.Close();
            }
        }

        //
        // ReadString
        //
        // Read a string from a file as a variable-length Unicode array
        //
        // (Note: the top bit of the length indicates whether the string was
        // written in ASCII or Unicode).  Returns true on success.
        //

        public bool ReadString(ref string val)
        {
            // The stored length is a byte count when the top bit is set, and a character count
            // when it is clear.
            int length = 0;

            if (!ReadInt(ref length))
                return false;

            int nCharacters = length;
            int i_ActualLength = length;
            bool isUnicode = false;

            // The int is widened for the mask, so this tests bit 31 alone; for example, 0x80000004
            // passes and 0x00000004 does not.
            if ((length & 0x80000000) > 0)
            {
                isUnicode = true;
                i_ActualLength = length & 0x7FFFFFFF;
                // Two bytes per character, so a stored length of 0x80000004 gives four bytes and
                // two characters.
                nCharacters = i_ActualLength / 2;
            }

            if (isUnicode == true)
            {
                char[] pChars = new char[nCharacters];

                // Each character is the low byte plus the high byte times 256. At end of stream
                // ReadByte returns -1, the sum is negative, and Convert.ToChar throws.
                for (int i = 0; i < nCharacters; i++)
                    pChars[i] = Convert.ToChar(fileStream.ReadByte() + (fileStream.ReadByte() * 256));

                val = new string(pChars);
            }
            else
            {

                char[] pChars = new char[nCharacters];

                // Unflagged strings store one byte per character, so each byte becomes the
                // character with that code.
                for (int i = 0; i < nCharacters; i++)
                    pChars[i] = Convert.ToChar(fileStream.ReadByte());

                val = new string(pChars);
            }

            return true;

        }

        //
        // ReadInt
        //
        // Read an integer that was written using the WriteInt method
        //

        public bool ReadInt(ref int val)
        {
            // Always returns true; bytes read past the end of the stream come back as -1, and the
            // mask turns each of them into 0xFF.
            byte[] byteVal = new byte[4];

            // Get four bytes, LSB...MSB

            for (int i = 0; i < 4; ++i)
            {
                byteVal[i] = (byte)(fileStream.ReadByte() & 0xff);
            }           

            // Rebuilds the value from little-endian bytes to match the order WriteInt uses, on a
            // little-endian machine; for example, 78 56 34 12 gives 0x12345678.
            val = BitConverter.ToInt32(byteVal, 0);

            return true;
        }

        //   
        // ReadWORD
        //
        // Read an unsigned 16-bit value that was written using the WriteWORD method
        //
        public bool ReadWORD(ref UInt16 val)
        {
            byte[] byteVal = new byte[2];           

            // Get two bytes, LSB...MSB

            for (int i = 0; i < 2; ++i)
                byteVal[i] = (byte)(fileStream.ReadByte() & 0xff);

            // Same layout and end-of-stream behaviour as ReadInt, but with two bytes.
            val = BitConverter.ToUInt16(byteVal,0);

            return true;
        }

        //    
        // ReadDWORD
        //
        // Read an unsigned 32-bit value that was written using the WriteDWORD method
        //
        public bool ReadDWORD(ref UInt32 val)
        {
            byte[] byteVal = new byte[4];           

            // Get four bytes, LSB...MSB

            for (int i = 0; i < 4; ++i)
                byteVal[i] = (byte)(fileStream.ReadByte() & 0xff);

            // Same as ReadInt but unsigned, so a value with the top bit set reads as a large
            // positive number instead of a negative one.
            val = BitConverter.ToUInt32(byteVal,0);

            return true;
        }

        /// <summary>
        /// Reads an int count followed by that many raw bytes, the layout WriteByteList produces.
        /// </summary>
        public bool ReadByteList(ref List<byte> bBytes)
        {
            int length = 0;

            if (!ReadInt(ref length))
                return false;

            // The caller's list is cleared, not replaced, so the list must already exist; a
            // negative count leaves it empty.
            bBytes.Clear();

            // Past the end of the stream each missing byte is stored as 0xFF instead of causing a
            // failure.
            for (int i = 0; i < length; ++i)
                bBytes.Add((byte)(fileStream.ReadByte() & 0xff));

            return true;
        }


        //
        // WriteString
        //
        // Write a string into a file as a variable-length Unicode string
        //
        // (Note: the top bit of the length indicates whether the string was
        // written in ASCII or Unicode).  Returns true on success.
        //

        public bool WriteString(string val)
        {
            // The stored length always has the top bit set, which marks the string as two bytes
            // per character. For example, "AB" gives -2147483648 + 4, stored as 0x80000004.
            UInt32 length = (UInt32)((Int32)Int32.MinValue + val.Length * 2);

            // The header is written as a DWORD so ReadString can read it back with ReadInt; the
            // bit pattern is the same.
            WriteDWORD(length);

            char[] chars = val.ToCharArray();

            foreach (char c in chars)
            {
                // Each character is written low byte first, matching the low-plus-high order that
                // ReadString uses to rebuild it.
                WriteByte((Byte)(c & 0xFF));
                WriteByte((Byte)(c >> 8 & 0xFF));
            }

            return true;
        }

        //   
        // WriteByte
        //
        // Write a single byte value into the file
        //

        public bool WriteByte(byte val)
        {
            // Writes straight to the stream and always returns true; an I/O error comes out as an
            // exception.
            fileStream.WriteByte(val);

            return true;
        }    

        //
        // WriteInt
        //
        // Write an integer as four bytes.
        //
        // Returns true on success.
        //

        public bool WriteInt(int val)
        {     
            // Write four bytes, LSB...MSB
            fileStream.WriteByte((Byte)val);
            // Shifting and truncating to a byte writes the value least significant byte first; for
            // example, 0x12345678 becomes 78 56 34 12.
            fileStream.WriteByte((Byte)(val >> 8));
            fileStream.WriteByte((Byte)(val >> 16));
            fileStream.WriteByte((Byte)(val >> 24));

            return true;
        }
       
        //   
        // WriteWORD
        //
        // Write a 16-bit unsigned integer value into the file
        //
        public bool WriteWORD(UInt16 val)
        {
            // Write two bytes, LSB...MSB
            fileStream.WriteByte((Byte)val);
            // Same byte order as WriteInt, two bytes only; ReadWORD reads them back.
            fileStream.WriteByte((Byte)(val >> 8));

            return true;
        }

        //   
        // WriteDWORD
        //
        // Write a 32-bit unsigned integer value into the file
        //
        public bool WriteDWORD(UInt32 val)
        {
            // Write four bytes, LSB...MSB
            fileStream.WriteByte((Byte)val);
            // Same byte order as WriteInt; WriteString uses this for its flagged length header.
            fileStream.WriteByte((Byte)(val >> 8));
            fileStream.WriteByte((Byte)(val >> 16));
            fileStream.WriteByte((Byte)(val >> 24));

            return true;
        }

        //   
        // WriteByteList
        //
        // Write a List<Byte> collection into the file
        //
        public bool WriteByteList(List<byte> bBytes)
        {
            // A null list is written as a zero count with no data, and ReadByteList then returns
            // an empty list.
            int length = 0;

            if (bBytes != null)
            {
                length = bBytes.Count;
            }

            // The count goes first so the reader knows how many bytes to read next.
            WriteInt(length);

            for (int i = 0; i < length; ++i)
                fileStream.WriteByte(bBytes[i]);

            return true;
        }
        /// <summary>
        /// Creates each missing folder along a backslash-separated path, leaving out the last
        /// segment, which is the file name.
        /// </summary>
        private void MakeSureFoldersExist(string filename)
        {
            string[] pathParts = filename.Split('\\');
            // The first segment, usually a drive such as "C:", is taken as the root and never
            // created.
            string path = pathParts[0] + "\\";

            // For "C:\a\b\f.dat" this makes sure "C:\a\" and then "C:\a\b\" exist. Forward slashes
            // are not split on, so a path that uses them gets no folders created.
            for (int pathIndex = 1; pathIndex < (pathParts.Length - 1); ++pathIndex)
            {
                path += pathParts[pathIndex] + "\\";
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
            }
        }
    }

	/// <summary>
	/// Immutable record of a command: name, ID and CmdKey are set once in the constructor and
	/// exposed read-only.
	/// </summary>
	public class CUniversalCommand : IComparable
	{
		private	string						m_sName;
		private	int							m_iID;
		private	int							m_iCmdKey;

		public CUniversalCommand( string sName, int iID, int iCmdKey )
		{
			m_sName = sName;
			m_iID = iID;
			m_iCmdKey = iCmdKey;
		}

		public string Name
		{
			get
			{
				return ( m_sName );
			}
		}

		public int ID
		{
			get
			{
				return ( m_iID );
			}
		}

		public int CmdKey
		{
			get
			{
				return ( m_iCmdKey );
			}
		}

		/// <summary>
		/// Orders commands by Name only, which is what makes List.Sort alphabetical. Passing an
		/// object of another type throws InvalidCastException at the cast.
		/// </summary>
		public Int32 CompareTo( Object obj )
		{
			CUniversalCommand			cC = (CUniversalCommand)obj;
			// String.CompareTo uses the current culture, so the sorted order can differ between
			// machines with different culture settings.
			return Name.CompareTo( cC.Name );
		}
	}
}
