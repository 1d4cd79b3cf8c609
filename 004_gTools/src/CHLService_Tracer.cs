/*
 * Shows live debug traces from one system's gateway connection and lets the user switch individual
 * trace producers on or off. The constructor subscribes to two events of the connection control:
 * each producer report becomes a checkbox node tagged with its address, and each debug trace
 * message is appended to the text view and scrolled into sight. Connect clears the tree before a
 * new trace connection. Checking a node reveals the Set/Revert panel, where Set sends every check
 * state back and Revert reconnects from scratch. Closing is refused unless CanClose was set first.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using SyroTix;

namespace gTools
{
    public partial class CHLService_Tracer : Form
    {

        public delegate void KillApplication_Delegate();
        public event KillApplication_Delegate KillApplication_Event;

        #region Properties
        private string _User = "";
        public string User
        {
            get { return _User; }
            set
            {
                _User = value;
                // Connect and Revert read the text box rather than _User, so the setter keeps the
                // two in step.
                tb_SelectedSystem.Text = value;
            }
        }
        
        private string _IP = "";
        public string IP
        {
            get { return _IP; }
            set
            {
                _IP = value;
                tb_IPAddress.Text = value;
            }
        }
        #endregion

        public CHLService_Tracer(string user, string ip)
        {
            InitializeComponent();

            User = user;
            IP = ip;
            uc_GatewayConnection.TraceProducers_Event += new TraceProducers_Delegate(TraceProducers_Event);
            uc_GatewayConnection.RecMessage += new Message_Delegate(uc_GatewayConnection_RecMessage);
        }

        /// <summary>
        /// TopMost is switched on and off around Refresh so the window rises once without staying
        /// on top; the new name and address replace the old ones but no reconnect happens here.
        /// </summary>
        public void PopToTop(string user, string ip)
        {
            this.WindowState = FormWindowState.Normal;
            this.TopMost = true;
            this.Refresh();
            this.TopMost = false;
            User = user;
            IP = ip;
        }

        private bool _CanClose = false;
        /// <summary>
        /// Write-only; only FormClosing reads the backing field.
        /// </summary>
        public bool CanClose
        {
            set
            {
                _CanClose = value;
            }
        }


        private void CHLService_Tracer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unless CanClose was set to true, every close is cancelled. With no subscriber the
            // window simply stays open. A close that goes ahead drops the trace connection.
            if (_CanClose == false)
            {
                if (KillApplication_Event != null)
                    KillApplication_Event();
                e.Cancel = true;

            }
            else
                uc_GatewayConnection.DisconectServer();
        }

        #region Events
        
        private void bt_Connect_Click(object sender, EventArgs e)
        {
            if (uc_GatewayConnection.IsConnected == false)
            {
                // Emptied first so the tree holds only producers reported after this connection
                // attempt.
                _tc_Tree.Nodes.Clear();
                bool ok = uc_GatewayConnection.TraceConnection(tb_SelectedSystem.Text, tb_IPAddress.Text);
                rt_Lines.AppendText(tb_SelectedSystem.Text + "   -    " + ok + "\n");
                DisplayLastLine();
                // A failed attempt leaves the label at Connect, while a disconnect below sets it
                // to Reconnect.
                bt_Connect.Text = ok ? "Disconnect" : "Connect";
            }
            else
            {
                uc_GatewayConnection.DisconectServer();
                bt_Connect.Text = "Reconnect";
            }

        }

        private void TraceProducers_Event(int address, string name, bool on)
        {
            Node node = new Node(name);
            node.CheckStates = NodeCheckStates.Checkbox;
            node.Checked = on;
            // The address is boxed into Tag, and bt_SetProducers_Click unboxes it with an int
            // cast.
            node.Tag = address;
            _tc_Tree.Nodes.Add(node);
        }

        private void bt_Clrear_Click(object sender, EventArgs e)
        {
            rt_Lines.Clear();
        }
		                                        
        void uc_GatewayConnection_RecMessage(CHLMSG message)
		{
			// Messages may arrive off the UI thread; the same call is run again on the UI thread
			// through Invoke, and this pass returns.
			if(rt_Lines.InvokeRequired)
			{
				RecMessageCallback cmd = new RecMessageCallback(uc_GatewayConnection_RecMessage);
				this.Invoke(cmd, new object[]{message});
				return;
			}
			int producer=0;
			string str="";
			// Only debug trace messages are handled; the producer number is read ahead of the text
			// and is not shown.
			switch(message.MessageID)
			{
				case HLConstants.HLM_DEBUG_TRACE:
                    message.GetInt(ref producer);
					message.GetString(ref str);
                  	rt_Lines.AppendText(str + "\n");
                    DisplayLastLine();
                  	break;

			}
		}
        
        delegate void RecMessageCallback(CHLMSG message);

		#endregion
		
		

        

        #region Rich Text

        /// <summary>
        /// Collapses the selection and puts the caret after the last character, so ScrollToCaret
        /// brings the newest line into view.
        /// </summary>
        private void DisplayLastLine()
        {
            rt_Lines.SelectionLength = 0;
            rt_Lines.SelectionStart = rt_Lines.Text.Length;
            rt_Lines.ScrollToCaret();
        }

        #endregion

        /// <summary>
        /// Sends every producer's check state to the controller; the panel stays up when that
        /// fails.
        /// </summary>
        private void bt_SetProducers_Click(object sender, EventArgs e)
        {
            // Example: nodes tagged 5, 7, 9 with only 7 unchecked give ids {5,7,9} and on
            // {true,false,true}, matched index for index.
            int[] ids = new int[_tc_Tree.Nodes.Count];
            bool[] on = new bool[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = (int)_tc_Tree.Nodes[i].Tag;
                on[i] = _tc_Tree.Nodes[i].Checked;
            }
            if (uc_GatewayConnection.SetProducers(ids, on))
                this.pn_ProducerChanged.Visible = false;
        }

        private void bt_RevertProducers_Click(object sender, EventArgs e)
        {
            // Unsent check changes are discarded by dropping the connection, clearing tree and
            // log, and connecting again so the tree is refilled from what the new connection
            // reports.
            this.pn_ProducerChanged.Visible = false;

            uc_GatewayConnection.DisconectServer();
            _tc_Tree.Nodes.Clear();
            bool ok = uc_GatewayConnection.TraceConnection(tb_SelectedSystem.Text, tb_IPAddress.Text);
            rt_Lines.Clear();
            rt_Lines.AppendText(tb_SelectedSystem.Text + "   -    " + ok + "\n");
            DisplayLastLine();
            bt_Connect.Text = ok ? "Disconnect" : "Connect";
        }

        private void _tc_Tree_AfterCheck(TreeControl tc, NodeEventArgs e)
        {
            // Any check change, even one the user undoes by hand, shows the panel; only a
            // successful Set or a Revert hides it again.
            this.pn_ProducerChanged.Visible = true;
        }


    }
}
