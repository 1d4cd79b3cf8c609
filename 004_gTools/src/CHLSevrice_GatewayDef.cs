using System;
using System.Collections.Generic;

namespace gTools
{
    // class for the g/w that is returned by the service
    public class CHLSevrice_GatewayDefList: List<CHLSevrice_GatewayDef>
    {
        /// <summary>
        /// Reads a service reply made of two ints (the record count, then the column count), one
        /// type-name string per column, and then the records, whose values follow column order.
        /// Each column position maps to a fixed property whatever its type name says. The type
        /// names only decide how columns past index 14 are skipped. The result is true on every
        /// path, so only Count shows how many records were loaded.
        /// </summary>
        public bool Parse( SyroTix.CHLMSG msgA )
        {
            List<string> BufferTypes = new List<string>();
            int NumRecords = 0;
            int NumExpected = 0;
            byte byteval = 0;
            int intval = 0;
            string strval = "";
            UInt16 wordval = 0;
            msgA.GetInt( ref NumRecords );
            msgA.GetInt( ref NumExpected );
            for( int i = 0; i < NumExpected; i++ )
            {
                string val = "";
                // If a type-name read fails, parsing ends before any record is built.
                if( msgA.GetString( ref val ) == false )
                    return true;
                BufferTypes.Add( val );
            }
            // With a zero or negative column count there are no values to read, so no records are
            // added even if NumRecords is positive.
            if( NumExpected <= 0 )
                return true;
            for( int i = 0; i < NumRecords; i++ )
            {
                CHLSevrice_GatewayDef newGW = new CHLSevrice_GatewayDef();
                // Both list parsers mark every record they build as Discovery and New.
                newGW.Discovery = true;
                newGW.New = true;
                // Only the first NumExpected columns are read. For example, with NumExpected 8 the
                // loop fills ID through version, and the flags, relay and time fields keep their
                // defaults.
                for( int j = 0; j < NumExpected; j++ )
                    switch(j)
                    {
                        case 0:
                            // On any failed read the method returns at once. The half-built record
                            // is dropped, and records already added stay in the list.
                            if( msgA.GetInt( ref intval ) == false )
                                return true;
                            newGW.IDCol = intval;
                            break;
                        case 1:
                            if( msgA.GetString( ref strval ) == false )
                                return true;
                            newGW.MacCol = strval;
                            break;
                        case 2:
                            if( msgA.GetString( ref strval ) == false )
                                return true;
                            newGW.NameCol = strval;
                            // An empty name is replaced by a fixed placeholder literal, so the
                            // name column is never blank after this parser.
                            if (newGW.NameCol == "")
                                newGW.NameCol = "dddd";
                            break;
                        case 3:
                            if( msgA.GetString( ref strval ) == false )
                                return true;
                            newGW.ExtAddrCol = strval;
                            break;
                        case 4:
                            if( msgA.GetWORD( ref wordval ) == false )
                                return true;
                            newGW.ExtPortCol = wordval;
                            break;
                        case 5:
                            if( msgA.GetString( ref strval ) == false )
                                return true;
                            newGW.IntAddrCol = strval;
                            break;
                        case 6:
                            if( msgA.GetWORD( ref wordval ) == false )
                                return true;
                            newGW.IntPortCol = wordval;
                            break;
                        case 7:
                            if (msgA.GetString(ref strval) == false)
                                return true;
                            newGW.VersionCol = strval;
                            break;
                        case 8:
                            if( msgA.GetBYTE( ref byteval ) == false )
                                return true;
                            // Any nonzero byte counts as true, here and for the other flag
                            // columns.
                            if( byteval == 0 )
                                newGW.PortOpenFlagCol = false;
                            else
                                newGW.PortOpenFlagCol = true;
                            break;
                        case 9:
                            if( msgA.GetBYTE( ref byteval ) == false )
                                return true;
                            if( byteval == 0 )
                                newGW.RelayOnFlagCol = false;
                            else
                                newGW.RelayOnFlagCol = true;
                            break;
                        case 10:
                            if( msgA.GetString( ref strval ) == false )
                                return true;
                            newGW.RelayAddressCol = strval;
                            break;
                        case 11:
                            if( msgA.GetWORD( ref wordval ) == false )
                                return true;
                            newGW.RelayClientPortCol = wordval;
                            break;
                        case 12:
                            // ParseTimeFull does not report read failures, so this column can
                            // never stop parsing. The same holds for column 14.
                            newGW.DiscoverySubscriptionExpirationCol = ParseTimeFull( msgA );
                            break;
                        case 13:
                            if( msgA.GetBYTE( ref byteval ) == false )
                                return true;
                            if( byteval == 0 )
                                newGW.ActiveFlagCol = false;
                            else
                                newGW.ActiveFlagCol = true;
                            break;
                        case 14:
                            // Stored as an elapsed-time string from ParseTime, not as a date.
                            newGW.LastPostDateTimeCol = ParseTime(msgA);
                            break;
                        // Columns past 14 are consumed only when typed "System.DateTime" (seven
                        // bytes through ParseTime) or "System.String". Any other type name reads
                        // nothing here, so the next value is read from this column's bytes.
                        default:
                            if(BufferTypes[j] == "System.DateTime" )
                                ParseTime( msgA );
                            if( BufferTypes[j] == "System.String" )
                                msgA.GetString( ref strval );
                            break;
                    }
                // load it here
                Add( newGW );
            }
            return true;
        }
        /// <summary>
        /// Reads the column count and then the record count, the reverse of Parse, and expects no
        /// type-name list. Fields are read in one fixed order, and there is no ID column. Only the
        /// MAC read is checked; later reads that fail do not stop the loop. NumExpected is used
        /// only in the log line.
        /// </summary>
        public bool Parse2(SyroTix.CHLMSG msgA)
        {
            List<string> BufferTypes = new List<string>();
            // If a count read fails, NumRecords stays -1 and the record loop runs zero times.
            int NumRecords = -1;
            int NumExpected = -1;
            byte byteval = 0;
            string strval = "";
            UInt16 wordval = 0;
            msgA.GetInt( ref NumExpected );
            msgA.GetInt( ref NumRecords );
            ElanSystem.Logger.Log( "got something - " + NumExpected.ToString() + "  - " + NumRecords.ToString() );

            for( int i = 0; i < NumRecords; i++ )
            {
                CHLSevrice_GatewayDef newGW = new CHLSevrice_GatewayDef();
                newGW.Discovery = true;
                newGW.New = true;

                if( msgA.GetString( ref strval ) == false )
                    return true;
                newGW.MacCol = strval;
                msgA.GetString( ref strval ); newGW.NameCol = strval;
                msgA.GetString( ref strval ); newGW.ExtAddrCol = strval;
                msgA.GetWORD( ref wordval ); newGW.ExtPortCol = wordval;
                // The internal address and port are read only to keep the read position, so
                // IntAddrCol and IntPortCol stay unset.
                msgA.GetString( ref strval );
                msgA.GetWORD( ref wordval );
                msgA.GetString( ref strval ); newGW.VersionCol = strval;
                msgA.GetBYTE( ref byteval );
                if( byteval == 0 )
                    newGW.PortOpenFlagCol = false;
                else
                    newGW.PortOpenFlagCol = true;
                msgA.GetBYTE( ref byteval );
                if( byteval == 0 )
                    newGW.RelayOnFlagCol = false;
                else
                    newGW.RelayOnFlagCol = true;
                // The relay address and relay client port are read and dropped in the same way.
                msgA.GetString( ref strval );
                msgA.GetWORD( ref wordval );
                // Unlike Parse, the full timestamp goes to ExpirationDate rather than
                // DiscoverySubscriptionExpirationCol.
                newGW.ExpirationDate = ParseTimeFull(msgA);
                // The active-flag byte is read and not stored, so ActiveFlagCol keeps its default
                // false.
                msgA.GetBYTE( ref byteval );
                newGW.LastPostDateTimeCol = ParseTime(msgA);
                ElanSystem.Logger.Log( "              got -  " + newGW.NameCol );
                // load it here
                Add( newGW );
            }
            return true;
        }
        /// <summary>
        /// Reads a seven-byte timestamp (a short year, then one byte each for month, day, hour,
        /// minute and second). It returns how long ago that moment was, as hours, minutes and
        /// seconds.
        /// </summary>
        public string ParseTime( SyroTix.CHLMSG msgA )
        {
            short yearval = 0;
            byte monthval = 0;
            byte dayval = 0;
            byte hourval = 0;
            byte minuteval = 0;
            byte secondval = 0;
            msgA.GetShort( ref yearval ); msgA.GetBYTE( ref monthval ); msgA.GetBYTE( ref dayval ); msgA.GetBYTE( ref hourval ); msgA.GetBYTE( ref minuteval ); msgA.GetBYTE( ref secondval );
                // Now is taken before the parsed value is built. The fallback in the catch is
                // therefore at or after this moment, which gives zero or negative seconds and the
                // all-zero result.
                DateTime nowDateTime = System.DateTime.Now;
                DateTime lastContactDateTime;
                try
                {
                    // Components out of range, such as month 0 or day 31 in a 30-day month, throw
                    // ArgumentOutOfRangeException, which is caught. The built value is compared
                    // with the local clock, so the wire time is treated as local time.
                    lastContactDateTime = new System.DateTime( yearval, monthval, dayval, hourval, minuteval, secondval );
                }
                catch
                {
                    lastContactDateTime = System.DateTime.Now;
                }
                // There are 10,000,000 ticks per second, and the integer division drops fractions
                // of a second.
                long seconds = ( nowDateTime.Ticks - lastContactDateTime.Ticks ) / 10000000;
                if( seconds > 0 )
                {
                    long hours = 0;
                    long minutes = 0;
                    long remseconds = 0;
                    // For 3725 seconds: hours = 3725/3600 = 1, minutes = (3725 - 3600)/60 = 2,
                    // remseconds = 3725 - 120 - 3600 = 5, and the result is "0001:02:05".
                    hours = ( seconds / ( 60 * 60 ) );
                    minutes = ( seconds - ( hours * ( 60 * 60 ) ) ) / 60;
                    remseconds = seconds - ( minutes * 60 ) - ( hours * 60 * 60 );
                    // "0000" sets a minimum width, so more than 9999 hours prints more digits.
                    return string.Format( "{0:0000}:{1:00}:{2:00}", hours, minutes, remseconds );
                }
                else
                    return string.Format( "{0:0000}:{1:00}:{2:00}", 0, 0, 0 );
        }
        /// <summary>
        /// Reads the same seven-byte layout as ParseTime but does no validation and no clock
        /// comparison. It returns year/month/day hour:minute:second, zero-padded to 4 and 2 digits,
        /// with any out-of-range part printed as it is. For example, a month byte of 13 shows as
        /// "13".
        /// </summary>
        public string ParseTimeFull( SyroTix.CHLMSG msgA )
        {
            short yearval = 0;
            byte monthval = 0;
            byte dayval = 0;
            byte hourval = 0;
            byte minuteval = 0;
            byte secondval = 0;
            msgA.GetShort( ref yearval ); msgA.GetBYTE( ref monthval ); msgA.GetBYTE( ref dayval ); msgA.GetBYTE( ref hourval ); msgA.GetBYTE( ref minuteval ); msgA.GetBYTE( ref secondval );
            return string.Format( "{0:d4}/{1:d2}/{2:d2} {3:d2}:{4:d2}:{5:d2}", yearval, monthval, dayval, hourval, minuteval, secondval);
        }
    }
    /// <summary>
    /// One gateway row. It is filled by the list parsers from a service message, or by Parse(line)
    /// from table-cell text. The Read helpers decode raw byte buffers, advancing a shared index.
    /// </summary>
    public class CHLSevrice_GatewayDef
    {
        private string _Name;
        private int _Time = 0;
        private string _Mac = "";
        /// <summary>
        /// _ExtAddr and _IntAddr start as null, unlike _Mac and the relay and date strings, which
        /// start empty.
        /// </summary>
        private string _ExtAddr;
        private int _ExtPort = 0;
        private string _IntAddr;
        private int _IntPort = 0;
        private string _Challenge;
        private string _Version;
        private string _RelayAddress = "";
        private string _DiscoverySubscriptionExpiration = "";
        private string _LastPostDateTime = "";

        // extended not in file
        private string _ExpirationDate;
        private int _ID = 0;
        private bool _PortOpenFlag = false;
        private bool _RelayOnFlag = false;
        private int _RelayClientPort = 0;
        private bool _ActiveFlag = false;
        /// <summary>
        /// Both list parsers set this and New to true on each record they create.
        /// </summary>
        private bool _Discovery = false;
        private bool _Direct = false;
        private bool _Relay1 = false;
        private bool _Relay2 = false;
        private bool _New = false;
        private bool _Update = false;
        private bool _Local = false;

        public string NameCol { get { return _Name; } set { _Name = value; } }
        public int TimeCol { get { return _Time; } set { _Time = value; } }
        public string ExtAddrCol { get { return _ExtAddr; } set { _ExtAddr = value; } }
        /// <summary>
        /// Pads each dot-separated part to three characters with leading spaces, so a part "7"
        /// becomes "  7" and values line up in fixed-width display.
        /// </summary>
        public string ExtAddrColPadded
        {
            get
            {
                // This expects a value with at least four dot-separated parts. A null value or
                // fewer parts throws, and parts beyond the fourth are dropped. The setter stores
                // the value as given, without padding.
                string[] parts = _ExtAddr.Split( '.' );
                for( int i = 0; i < parts.Length; i++ )
                    parts[i] = parts[i].PadLeft( 3, ' ' );
                return parts[0] + "." + parts[1] + "." + parts[2] + "." + parts[3];
            }
            set { _ExtAddr = value; }
        }
        public int ExtPortCol { get { return _ExtPort; } set { _ExtPort = value; } }
        public string IntAddrCol { get { return _IntAddr; } set { _IntAddr = value; } }
        public string IntAddrColPadded
        {
            get
            {
                string[] parts = _IntAddr.Split( '.' );
                for( int i = 0; i < parts.Length; i++ )
                    parts[i] = parts[i].PadLeft( 3, ' ' );
                return parts[0] + "." + parts[1] + "." + parts[2] + "." + parts[3];
            }
            set { _IntAddr = value; }
        }
        public int IntPortCol { get { return _IntPort; } set { _IntPort = value; } }
        public string ChallengeCol { get { return _Challenge; } set { _Challenge = value; } }
        public string VersionCol { get { return _Version; } set { _Version = value; } }
        public string MacCol { get { return _Mac; } set { _Mac = value; } }

        // extended not in file
        public int IDCol { get { return _ID; } set { _ID = value; } }
        public bool PortOpenFlagCol { get { return _PortOpenFlag; } set { _PortOpenFlag = value; } }
        public bool RelayOnFlagCol { get { return _RelayOnFlag; } set { _RelayOnFlag = value; } }
        public string RelayAddressCol { get { return _RelayAddress; } set { _RelayAddress = value; } }
        public int RelayClientPortCol { get { return _RelayClientPort; } set { _RelayClientPort = value; } }
        public string DiscoverySubscriptionExpirationCol { get { return _DiscoverySubscriptionExpiration; } set { _DiscoverySubscriptionExpiration = value; } }
        public bool ActiveFlagCol { get { return _ActiveFlag; } set { _ActiveFlag = value; } }
        public string LastPostDateTimeCol { get { return _LastPostDateTime; } set { _LastPostDateTime = value; } }

        public bool Discovery { get { return _Discovery; } set { _Discovery = value; } }
        public bool Direct { get { return _Direct; } set { _Direct = value; } }
        public bool Relay1 { get { return _Relay1; } set { _Relay1 = value; } }
        public bool Relay2 { get { return _Relay2; } set { _Relay2 = value; } }
        public bool New { get { return _New; } set { _New = value; } }
        public bool Update { get { return _Update; } set { _Update = value; } }
        public bool Local {get { return _Local; }  set { _Local = value; } }
        public string ExpirationDate {get {return _ExpirationDate;} set {_ExpirationDate = value;}}

        /// <summary>
        /// Scans text for table cells and assigns their contents in order to name, time, external
        /// address and port, internal address and port, challenge and version. Cells after the
        /// eighth are counted but ignored. It returns false only when an exception occurs.
        /// </summary>
        public bool Parse( string line )
        {
            try
            {
                string alltext = "";
                int lineidx = 0;
                int stidx;
                int enidx;
                int foundrecord = 0;
                while( lineidx < line.Length )
                {
                    // Both searches start from the same position. If a closing tag comes before
                    // the next opening tag, enidx is less than stidx and the scan stops.
                    stidx = line.IndexOf( "<td class=", lineidx );
                    enidx = line.IndexOf( "</td>", lineidx );
                    // stidx must be greater than 0, so a cell starting at the very first character
                    // is not matched and ends the scan.
                    if( stidx > 0 && enidx > stidx )
                    {
                        // Cell content starts after the '>' that closes the opening tag. For "<td
                        // class=x>42</td>" the content is "42".
                        stidx = line.IndexOf( ">", stidx ) + 1;
                        alltext = alltext + line.Substring( stidx, enidx - stidx ) + "      ";
                        // This resumes inside the closing tag just found, which is enough to move
                        // past it for the next search.
                        lineidx = enidx + 2;
                        switch( foundrecord )
                        {
                            case 0:
                                NameCol = line.Substring( stidx, enidx - stidx );
                                break;
                            case 1:
                                // Convert.ToInt32 throws on non-numeric text. The catch below then
                                // returns false, and fields assigned from earlier cells keep their
                                // values.
                                TimeCol = Convert.ToInt32( line.Substring( stidx, enidx - stidx ) );
                                break;
                            case 2:
                                ExtAddrCol = line.Substring( stidx, enidx - stidx );
                                break;
                            case 3:
                                ExtPortCol = Convert.ToInt32( line.Substring( stidx, enidx - stidx ) );
                                break;
                            case 4:
                                IntAddrCol = line.Substring( stidx, enidx - stidx );
                                break;
                            case 5:
                                IntPortCol = Convert.ToInt32( line.Substring( stidx, enidx - stidx ) );
                                break;
                            case 6:
                                ChallengeCol = line.Substring( stidx, enidx - stidx );
                                break;
                            case 7:
                                VersionCol = line.Substring( stidx, enidx - stidx );
                                break;
                        }
                        foundrecord++;
                    }
                    else
                        lineidx = line.Length + 100;

                }
                // Reaching the end of the text without a match counts as success, even if no cell
                // was found.
                return true;
            }
            catch
            {
            }
            return false;
        }
        
        /// <summary>
        /// Reads a string stored as a four-byte little-endian length followed by that many bytes.
        /// It advances index past both and returns "" on any problem.
        /// </summary>
        public string ReadString( List<byte> dataBuffer, ref int index )
        {
            try
            {
                int length = 0;
                
                // C# evaluates operands left to right, so the four index++ reads take consecutive
                // bytes, lowest byte first. Bytes 03 00 00 00 give length 3.
                length = (int) ( dataBuffer[index++] + ( dataBuffer[index++] << 8 ) + ( dataBuffer[index++] << 16 ) + ( dataBuffer[index++] << 24 ) );
                // A high byte of 0x80 or more makes the length negative. A negative length, or one
                // longer than the bytes left, returns "" with index already moved past the four
                // length bytes.
                if( length < 0 || length > dataBuffer.Count - index )
                    return "";
                
                
                byte[] checkBuffer = new byte[length];
                
                for( int i = 0; i < length; i++ )
                    checkBuffer[i] = dataBuffer[index++];
                
                // ASCII decoding maps each byte above 0x7F to '?'. With 03 00 00 00 'a' 'b' 'c'
                // the result is "abc", and index has advanced by 7.
                return System.Text.Encoding.ASCII.GetString( checkBuffer, 0, length );
            }
            catch { }
            return "";
        }
        /// <summary>
        /// Reads four bytes big-endian, first byte highest, unlike the little-endian ReadWORD and
        /// string length. Bytes 00 00 01 02 give 258.
        /// </summary>
        public uint ReadDWORD( List<byte> dataBuffer, ref int index )
        {
            uint waResult;
            waResult = (uint) ( dataBuffer[index++] * 0x1000000 + dataBuffer[index++] * 0x10000 + dataBuffer[index++] * 0x100 + dataBuffer[index++] );
            return waResult;
        }
        /// <summary>
        /// Reads two bytes little-endian, first byte lowest. Bytes 0x34 0x12 give 0x1234, which is
        /// 4660.
        /// </summary>
        public int ReadWORD( List<byte> dataBuffer, ref int index )
        {
            int waResult;
            waResult = (int) ( dataBuffer[index++] + ( dataBuffer[index++] << 8 ) );
            return waResult;
        }
        /// <summary>
        /// Formats four bytes as dotted decimal in buffer order, with no padding. There is no
        /// bounds check, so a short buffer throws after index has partly advanced.
        /// </summary>
        public string ReadIP( List<byte> dataBuffer, ref int index )
        {
            string waResult = "";
            waResult += dataBuffer[index++].ToString() + ".";
            waResult += dataBuffer[index++].ToString() + ".";
            waResult += dataBuffer[index++].ToString() + ".";
            waResult += dataBuffer[index++].ToString();
            return waResult;
        }
    }
}
