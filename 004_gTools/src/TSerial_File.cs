using System;
using System.Collections.Generic;
using System.IO;

namespace gTools
{
    /// <summary>
    /// Reader for a legacy .SC4_SER serial command file. The format is plain text, one command per
    /// line: name, TAB, the data bytes as hex pairs separated by spaces, TAB, tagged flag (0 or 1).
    /// For example "Power On\t50 57 52 0D\t0". Blank lines and lines that do not parse are skipped.
    /// </summary>
    public class TSerial_File
    {
        public string Filename = "";
        public List<TSerialCommand> Commands = new List<TSerialCommand>();

        public void LoadFile(string filename)
        {
            Filename = filename;
            Commands.Clear();
            foreach (string line in File.ReadAllLines(filename))
            {
                string[] fields = line.Split('\t');
                if (fields.Length < 2 || fields[0].Trim().Length == 0)
                    continue;
                try
                {
                    string[] hex = fields[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    byte[] data = new byte[hex.Length];
                    for (int i = 0; i < hex.Length; i++)
                        data[i] = Convert.ToByte(hex[i], 16);

                    TSerialCommand command = new TSerialCommand();
                    command.Name = fields[0].Trim();
                    command.Data = data;
                    command.Tagged = fields.Length > 2 && fields[2].Trim() == "1";
                    Commands.Add(command);
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
            }
        }
    }
}
