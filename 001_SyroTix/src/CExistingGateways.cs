using System;
using System.Collections.Generic;
using System.Threading;
using Crownwood.DotNetMagic.Controls;

namespace SyroTix
{
    public delegate void Gateway_Dropped_Delegate(string user);

    public class CExistingGateways
    {
        public event Gateway_Dropped_Delegate GatewayDrop_Event;

        private List<TGateway> Gateways = new List<TGateway>();
        private Mutex mutex = new Mutex();

        public CExistingGateways()
        {
            Reset();
        }

        public void Reset()
        {
            Gateways.Clear();
        }

        public bool Add(TGateway gateway)
        {
            mutex.WaitOne();

            gateway.Online = true;
            gateway.LastNetworkHit = DateTime.Now;

            foreach (TGateway g in Gateways)
            {
                if (gateway.User == g.User)
                {
                    g.LastNetworkHit = DateTime.Now;
                    g.Online = true;
                    mutex.ReleaseMutex();
                    return true;
                }
            }
            Gateways.Add(gateway);
            mutex.ReleaseMutex();
            return false;
        }

        public TGateway Get(string user)
        {
            mutex.WaitOne();

            foreach (TGateway g in Gateways)
            {
                if (user == g.User)
                {
                    mutex.ReleaseMutex();
                    return g;
                }
            }
            mutex.ReleaseMutex();
            return null;
        }

        public void CheckTimes()
        {
            mutex.WaitOne();
            DateTime time = DateTime.Now;

            foreach (TGateway g in Gateways)
            {
                if (g.Online)
                {
                    TimeSpan ts = time - g.LastNetworkHit;

                    if (ts.TotalSeconds > 4)
                    {
                        g.Online = false;
                        if (GatewayDrop_Event != null)
                            GatewayDrop_Event(g.User);
                    }
                }
            }

            mutex.ReleaseMutex();
        }


        public void DisplayGateways(TreeControl tc_Gateways)
        {
            DisplayGateways(tc_Gateways, false);
        }

        public void DisplayGateways(TreeControl tc_Gateways, bool sorted)
        {
           tc_Gateways.Nodes.Clear();
            
            mutex.WaitOne();
            try
            {
                foreach (TGateway g in Gateways )
                {
                    Node n = new Node(g.User + "  (" + g.IPAddress + ")");
                    if (sorted)
                        AddSort(tc_Gateways, n);
                    else
                        tc_Gateways.Nodes.Add(n);
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        private void AddSort(TreeControl tc_Gateways, Node newNode)
        {
            int ds = 0;
            bool wasadded = false;

            foreach (Node n in tc_Gateways.Nodes)
            {
                if (n.Text.CompareTo(newNode.Text) > 0 )
                {
                    tc_Gateways.Nodes.Insert(ds, newNode);
                    wasadded = true;
                    break;
                }
                ds++;
            }
            if (!wasadded)
                tc_Gateways.Nodes.Add(newNode);
        }

        public void GetExistingList(System.Windows.Forms.ComboBox box)
        {
            box.Items.Clear();

            mutex.WaitOne();
            try
            {
                foreach (TGateway g in Gateways)
                {
                    if (g.GatewayType != 4 && g.GatewayType != 5 && g.Online)
                        box.Items.Add(g);
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }
    }
}
