/*
 * Loads a remote-control definition from a line-based text file into a TRemote. The first line
 * must be an accepted format tag, and the second gives brand and model between '^' marks. The
 * remaining lines are walked by a small state machine: lines starting with '~' or '|' open a
 * command, which helper methods build and append to Commands. Later lines starting with ':' feed
 * its times, carrier/repeat or segment data, '^' moves to the next section, and '%' returns to
 * waiting for a command. CompareTo orders remotes by Model or Brand according to SortMode, and
 * loading sets SortMode to Model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;


namespace gTools
{
    public class TRemote : IComparable
    {
        public int SortMode;
        public string Brand;
        public string Model;
        public string Filename;
        public List<TIRCommand> Commands;

        /// <summary>
        /// The cast throws when obj is not a TRemote, and the string comparison throws when this
        /// instance's chosen key is null.
        /// </summary>
        public int CompareTo(object obj)
        {
            TRemote b = (TRemote)obj;
            // SortMode 1 compares Model; every other value, including the default 0, compares
            // Brand.
            switch (SortMode)
            {
                case 1:
                    {
                        return Model.CompareTo(b.Model);
                    }
                default:
                    {
                        return Brand.CompareTo(b.Brand);
                    }
            }
        }

        public void SortCommands()
        {
            // Uses the default comparer of TIRCommand, so the resulting order depends on how that
            // type compares itself.
            Commands.Sort();
        }

        public TRemote() 
        {
            Commands = new List<TIRCommand>();
        }

        public bool ReadIRFRemote(string filename, bool haedersOnly)
        {
           // Forwards to the three-argument overload with TCommandToggleMode.Command_Any.
           return ReadIRFRemote(filename, haedersOnly, TCommandToggleMode.Command_Any);            
        }

        /// <summary>
        /// Returns false when the file is missing, empty, lacks an accepted header tag, or has an
        /// unparsable brand/model line. Otherwise it reads to the end of the file and returns true.
        /// With haedersOnly set, only '~' command lines are recorded and no timing data is read.
        /// </summary>
        public bool ReadIRFRemote(string filename, bool haedersOnly, TCommandToggleMode mode)
        {
          
            SortMode = 1;   //1 = Model;
            Filename = filename;
            // Clearing happens before the existence checks, so a failed load still leaves Commands
            // empty.
            Commands.Clear();
            FileInfo rFile = new FileInfo(Filename);
            if (!rFile.Exists)
            {
                return false;            
            }
            if (rFile.Length < 1)
            {
                return false;
            }
            Stream fileStream = File.OpenRead(Filename);
            StreamReader sreader = new StreamReader(fileStream);
         
            TIRCommand command = new TIRCommand();
            
            string line;
            IR_DecStates decmode = IR_DecStates.Command;

            line = sreader.ReadLine();
            // Only these two exact first-line tags are accepted; any other first line closes the
            // reader and fails the load.
            if ((line != "ELAN_IR_LIBRARY_100") && (line != "ELAN_IR_LIBRARY_101"))
            {
                sreader.Close();  
                return false;
            }
            
            line = sreader.ReadLine();
            // On success this also trims Filename to its last path segment, so Filename no longer
            // holds the full path after a load.
            if (!ReadIRFRemote_BrandModel(line))
            {
                sreader.Close(); ;
                return  false;
            }

            while (!sreader.EndOfStream)
            {
                line = sreader.ReadLine();
                switch (decmode)
                {
                    case IR_DecStates.Command:
                        {
                            // A '~' line starts a primary command; the helper parses it and
                            // appends it, and the returned object then collects the lines read in
                            // the following states.
                            if (line.IndexOf("~") == 0)
                            {
                                command = new TIRCommand();
                                if (line.Contains("$@") || line.Contains("^@"))
                                {
                                    command.ToggleMode = true;
                                }
                                else 
                                { 
                                    command.ToggleMode = false;
                                }
                                command = ReadIRFRemote_CommandName(line);
                                if (!haedersOnly)
                                {
                                    // In header-only mode the state stays Command, so timing lines
                                    // are skipped and only further command headers are picked up.
                                    decmode = IR_DecStates.Times;
                                }
                            }

                            // '|' lines start the second part of a toggle command and are ignored
                            // entirely when only headers are wanted.
                            if ((line.IndexOf("|") == 0) && !haedersOnly)
                            {
                                command = new TIRCommand();
                                command = ReadIRFRemote_CommandName_PartB(line);
                                if (!haedersOnly)
                                {
                                    decmode = IR_DecStates.Times;
                                }
                            }
                            else
                            {
                                if (line.IndexOf("%") == 0) // detcted end of command
                                {
                                    decmode = IR_DecStates.Command;
                                }
                            }
                            break;
                        }
                    case IR_DecStates.Times:
                        {
                            if (line.IndexOf(":") == 0)
                            { 
                                // Each ':' line is appended with two trailing spaces, so the lines
                                // ':a' and ':b' give the TimesString ':a  :b  '.
                                command.TimesString = command.TimesString + line + "  ";  
                            }
                            else if (line.IndexOf("^") == 0)
                            {
                                // The first '^' after the times opens the carrier/repeat section;
                                // a '%' before it ends the command without that data.
                                decmode = IR_DecStates.CarrierRepeat;
                            }
                            else if (line.IndexOf("%") == 0) // detcted end of command
                            {
                                decmode = IR_DecStates.Command;
                            }
                            break;
                        }
                    case IR_DecStates.CarrierRepeat:
                        {
                            if (line.IndexOf(":") == 0)
                            {
                                // The ':' line must hold at least nine characters: characters 1-4
                                // are the carrier and 5-8 the repeat. For ':00380002', Carrier
                                // becomes 38 and Repeat becomes 2; a shorter or non-numeric line
                                // throws out of this method.
                                command.Carrier = Convert.ToInt32(line.Substring(1, 4));
                                command.Repeat = Convert.ToInt32(line.Substring(5, 4));                                
                            }
                            else
                            {
                                if (line.IndexOf("^") == 0)
                                {
                                    // A second '^' switches to the segment section, where ':'
                                    // lines are joined the same way as the times.
                                    decmode = IR_DecStates.Segements;
                                }
                                else if (line.IndexOf("%") == 0) // detcted end of command
                                {
                                    decmode = IR_DecStates.Command;
                                }
                            }
                            break;
                        }
                    case IR_DecStates.Segements:
                        {
                            if (line.IndexOf(":") == 0)
                            { command.SegmentsString = command.SegmentsString + line + "  "; }
                            else if (line.IndexOf("%") == 0) // detcted end of command
                            {
                                decmode = IR_DecStates.Command;
                                
                            }

                            break;
                        }
                }
           }
           sreader.Close(); 
           return true;
        }

        /// <summary>
        /// Expects the line to hold brand and model between its first and last '^', separated by
        /// one more '^'. For '#^AB^CD^', cPos is 2 and cPosEnd is 8, so val is 'AB^CD', Brand is
        /// 'AB' and Model is 'CD'. Any parse exception returns false and leaves Filename as the
        /// full path.
        /// </summary>
        private bool ReadIRFRemote_BrandModel(string line)
        {
            try
            {
                // Needs a separator in the path ('/' on Mono); a bare file name makes the header
                // read fail.
                int pos = Filename.LastIndexOfAny(new char[] { '\\', '/' });
                if (pos < 0)
                {
                    return false; 
                }                                      
                string filenameOnly  = Filename.Substring(pos + 1);
                
                int cPos = line.IndexOf("^") + 1;
                int cPosEnd = line.LastIndexOf("^") +1;                                           
                string val = line.Substring(cPos, (cPosEnd - cPos) - 1);
                pos = val.IndexOf("^");
                Brand = val.Substring(0, pos);
                Model = val.Substring(pos + 1, val.Length - pos - 1);
                Filename = filenameOnly;                         
                return true;                               
            }
            catch
            {
                return false;
            }                        
        }

        /// <summary>
        /// Parses a line made of '~', a four-digit position, the name, and a '$' or '^' marker. For
        /// '~0012Power$@', the last '$' is at index 10, so Name is 'Power', Position is 12, and
        /// ToggleMode is true because '$@' occurs. If there is no marker or the position is not
        /// numeric, the exception is swallowed and the command is returned without being added to
        /// Commands.
        /// </summary>
        private TIRCommand ReadIRFRemote_CommandName(string line)
        {
            TIRCommand command = new TIRCommand();
            command.TogglePart = TCommandToggleMode.Command_A;
            try
            {
                int pos = line.LastIndexOf('$');
                if (pos < 0)
                {
                    pos = line.LastIndexOf('^');                    
                }
                command.Name = line.Substring(5, pos - 5);
                command.Position = Convert.ToInt32(line.Substring(1, 4));
                if (line.Contains("$@") || line.Contains("^@"))
                {
                    command.ToggleMode = true; 
                }
                else
                {
                    command.ToggleMode = false;
                }
              
                Commands.Add(command);
                
            }
            catch
            {
            }
            return command;
        }

        /// <summary>
        /// Uses the same layout as the '~' parser, but marks the command as toggle part B and sets
        /// ToggleMode true regardless of the markers in the line.
        /// </summary>
        private TIRCommand ReadIRFRemote_CommandName_PartB(string line)
        {
            TIRCommand command = new TIRCommand();
            command.TogglePart = TCommandToggleMode.Command_B;
            command.ToggleMode = true;
            try
            {
                int pos = line.LastIndexOf('$');
                if (pos < 0)
                {
                    pos = line.LastIndexOf('^');
                }
                command.Name = line.Substring(5, pos - 5);
                command.Position = Convert.ToInt32(line.Substring(1, 4));
                Commands.Add(command);
            }
            catch
            {
            }
            return command;
        }
    }

    /// <summary>
    /// Holds one on/off time pair; CopyFrom copies only OnTime and OffTime, so GC_Ref keeps its own
    /// value.
    /// </summary>
    public class TIRTime_Entry
    {        
        public int OnTime;
        public int OffTime;
        public string GC_Ref = "0";
        
        public void CopyFrom(TIRTime_Entry from)
        {
            OnTime = from.OnTime;
            OffTime = from.OffTime;
        }
    }
}
