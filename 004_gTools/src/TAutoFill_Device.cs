/*
 * Loads a device's command names from a text file and adds them as child tree nodes with status
 * images. ReadCommands must run first to fill Commands; each DisplayCommands overload then creates
 * one node per command in list order, either cycling through images or using one fixed image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Crownwood.DotNetMagic.Controls;
using System.Windows.Forms;

namespace gTools
{
    public class TAutoFill_Device
    {
        public TAutoFill_Device()
        {
        }

        public string Name;

        public List<TAutoFill_Command> Commands = new List<TAutoFill_Command>();

        public void ReadCommands(string filename)
        {
            Commands.Clear();
            // A missing file leaves Commands empty rather than throwing.
            if (File.Exists(filename) == false) { return; }
            using (FileStream F = new FileStream(filename, FileMode.Open, FileAccess.Read))
            using (StreamReader SR = new StreamReader(F, Encoding.Default))
            {
                SR.BaseStream.Seek(0, SeekOrigin.Begin);
                string s;
                while ((s = SR.ReadLine()) != null)
                {
                    // Only lines that begin with < and end with > become commands, with both
                    // brackets removed, so <Power> yields Power; other lines are ignored and
                    // duplicates are kept.
                    if (s.StartsWith("<") && s.EndsWith(">"))
                    {
                        TAutoFill_Command acmd = new TAutoFill_Command();
                        acmd.Name = s.Substring(1, s.Length - 2);
                        Commands.Add(acmd);
                    }
                }
            }

        }
        
        public void DisplayCommands(Node newDeviceNode, ImageList il_CommandStatus)
        {
            int imageIndex = 0;
            foreach (TAutoFill_Command cmd in Commands)
            {
                Node commandNode = new Node(cmd.Name);
                // Images cycle 0, 1, 2, 3 and then restart, so five commands get images 0, 1, 2,
                // 3, 0; the image list needs at least four images.
                commandNode.Image = il_CommandStatus.Images[imageIndex++];
                if (imageIndex > 3)
                {
                    imageIndex = 0;
                }
                newDeviceNode.Nodes.Add(commandNode);
            }
        }

        public void DisplayCommands(NodeCollection nodes, ImageList il_CommandStatus, int status)
        {
            foreach (TAutoFill_Command cmd in Commands)
            {
                Node commandNode = new Node(cmd.Name);
                // Every command gets the same image, chosen by status.
                commandNode.Image = il_CommandStatus.Images[status];
                nodes.Add(commandNode);
            }
        }
    }
}
