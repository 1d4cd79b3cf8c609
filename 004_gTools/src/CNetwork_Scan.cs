/*
 * Pings a range of IPv4 addresses from a progress dialog and reports each host that answers, first
 * with its MAC address and later with its host name, through two events. On Load, StartScanning
 * fills a shared address list and starts one worker thread per address. Each worker takes the head
 * entry and signals back before pinging, so addresses are handed out one at a time. PingingLoop
 * counts the pings in progress. The scan ends through StopScanning when timer1 sees that count
 * reach zero, when timer2's overall deadline fires, or when the user presses the stop button. A
 * gateway finder passed in from outside is set to display mode 2 before the pings, started after
 * them and stopped on shutdown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net.NetworkInformation;
using SyroTix;
using System.Net;
using System.Management;
using System.Runtime.InteropServices;

namespace gTools
{
  public class CNetwork_Scan : System.Windows.Forms.Form
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button button2;
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Timer timer3;
    private System.Windows.Forms.ProgressBar progressBar1;
    private System.Windows.Forms.Timer timer2;
    /// <summary>
    /// Number of Ping(string) calls in progress; worker threads raise and lower it, and timer1 and
    /// StopScanning read it to decide whether the scan has finished.
    /// </summary>
    private int PingingLoop = 0;
    private SyroTix.TGatewayFinder uc_GatewayFinder;
    /// <summary>
    /// Dotted address whose last octet is the first host scanned; only its first three octets are
    /// kept as the prefix for the range.
    /// </summary>
    private string Subnet = "";
    /// <summary>
    /// Last octet of the range, inclusive.
    /// </summary>
    private string IP_End = "";
    private CConfigData ConfigData;
    /// <summary>
    /// Pending addresses: StartScanning fills it, each worker removes the head entry, and StopScan
    /// waits until it is empty.
    /// </summary>
    private List<string> Addresses = new List<string>();
    /// <summary>
    /// Set by each worker after it has taken its address, which lets StartScanning's loop start the
    /// next thread.
    /// </summary>
    private AutoResetEvent waiter = new AutoResetEvent(false);

    /// <summary>
    /// Once true, Ping(string) makes no further attempts; nothing shown resets it.
    /// </summary>
    private bool TerminationRequest = false;
    /// <summary>
    /// Total wait per address in milliseconds, split evenly over the retries in Ping(string).
    /// </summary>
    int PingTimeout = 4000;
    private static Mutex mut = new Mutex();

    List<Thread> OpenThread = new List<Thread>();

    /// <summary>
    /// The timeout argument is in seconds. It becomes PingTimeout in milliseconds and also the
    /// progress bar maximum, and timer3 adds one step per second, so the bar fills in about that
    /// many seconds (e.g. 4 gives 4000 ms and a 4-step bar).
    /// </summary>
    public CNetwork_Scan(CConfigData configData, string subnet, string ip_End, SyroTix.TGatewayFinder h, int timeout)
    {
      this.PingTimeout = timeout * 1000;
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      this.progressBar1.Minimum = 0;
      this.progressBar1.Maximum = timeout;
      this.progressBar1.Value = 0;

      this.uc_GatewayFinder = h;
      this.Subnet = subnet;
      this.IP_End = ip_End;
      
      this.ConfigData = configData;
      // Replaces the designer text, whose escaped backslash would show a literal \n, with a real
      // line break.
      this.label1.Text = "Scanning network. \nPlease standby...";
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CNetwork_Scan));
      this.button2 = new System.Windows.Forms.Button();
      this.timer1 = new System.Windows.Forms.Timer(this.components);
      this.label1 = new System.Windows.Forms.Label();
      this.timer3 = new System.Windows.Forms.Timer(this.components);
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.timer2 = new System.Windows.Forms.Timer(this.components);
      this.SuspendLayout();
      //
      // button2
      //
      this.button2.Location = new System.Drawing.Point(213, 298);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(180, 39);
      this.button2.TabIndex = 41;
      this.button2.Text = "Stop scan and exit";
      this.button2.UseVisualStyleBackColor = true;
      this.button2.Click += new System.EventHandler(this.button2_Click);
      //
      // timer1
      //
      this.timer1.Enabled = true;
      this.timer1.Interval = 4000;
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      //
      // label1
      //
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.ForeColor = System.Drawing.Color.Maroon;
      this.label1.Location = new System.Drawing.Point(142, 53);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(323, 76);
      this.label1.TabIndex = 42;
      this.label1.Text = "Scanning network. \\nPlease standby...";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // timer3
      //
      this.timer3.Enabled = true;
      this.timer3.Interval = 1000;
      this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
      //
      // progressBar1
      //
      this.progressBar1.Location = new System.Drawing.Point(104, 155);
      this.progressBar1.Name = "progressBar1";
      this.progressBar1.Size = new System.Drawing.Size(399, 23);
      this.progressBar1.TabIndex = 43;
      //
      // timer2
      //
      this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
      //
      // CNetwork_Scan
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(606, 349);
      this.Controls.Add(this.progressBar1);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.button2);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CNetwork_Scan";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Scanning Network";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CNetwork_Scan_FormClosing);
      this.Load += new System.EventHandler(this.CNetwork_Scan_Load);
      this.ResumeLayout(false);

    }
    #endregion


    public event NetworkName_Delegate NetworkName_Event;
    /// <summary>
    /// Raised from a ping worker thread with the replying address and its MAC text. If nobody
    /// subscribes, each address is pinged only once and nothing is reported.
    /// </summary>
    public event IPFound_Delegate IPFound_Event;

    /// <summary>
    /// Windows IP Helper call that resolves an IPv4 address, passed as a 32-bit value, to a
    /// hardware address; it returns 0 on success and sets PhyAddrLen to the number of bytes
    /// written.
    /// </summary>
    [DllImport("iphlpapi.dll", ExactSpelling = true)]
    static extern int SendARP(int DestIP, int SrcIP, byte[] pMacAddr, ref uint PhyAddrLen);

    /// <summary>
    /// The thread-launch loop in StartScanning runs here on the UI thread and can wait up to 5
    /// seconds per address.
    /// </summary>
    private void CNetwork_Scan_Load(object sender, System.EventArgs e)
    {
      StartScanning();
    }


    /// <summary>
    /// Closing by any route stops the gateway finder and waits for the address list to drain.
    /// </summary>
    private void CNetwork_Scan_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      StopScan();
    }

    /// <summary>
    /// The timer first fires after 4000 ms. While pings are still running it re-arms itself at 1000
    /// ms, so the scan is checked once a second and ends as soon as no ping is active.
    /// </summary>
    private void timer1_Tick(object sender, System.EventArgs e)
    {
      if(PingingLoop<1)
      {
        timer1.Stop();
        StopScanning();
      }
      else
      {
        timer1.Enabled = false;
        timer1.Stop();
        timer1.Interval = 1000;
        timer1.Enabled = true;
        timer1.Start();
      }
      }

    /// <summary>
    /// Shared shutdown path for timer1, timer2 and the stop button.
    /// </summary>
    public void StopScanning()
    {
      // Set first so that running ping loops stop retrying during the waits below.
      TerminationRequest = true;
      timer1.Enabled = false;
      timer2.Enabled = false;
      StopScan();
      foreach (Thread item in OpenThread)
      {
        try 
        { 
          item.Abort();
        }
        catch{}
      }
      if (PingingLoop > 0)
      {
        label1.Text = "Closing communication connections.\rPlease standby ...";
        label1.Visible = true;
        label1.Refresh();
      }
      // Waits at most 4 × 500 ms = 2 s for PingingLoop to reach zero; pings still out after that
      // are left to finish on their own.
      for (int i = 4; PingingLoop > 0 && i > 0; i--)
        Thread.Sleep(500);
      // Setting DialogResult closes a modally shown form, which raises FormClosing and runs
      // StopScan a second time.
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    }

  /// <summary>
  /// Stops the gateway finder, then blocks the calling thread in 500 ms steps until every queued
  /// address has been taken by a worker.
  /// </summary>
  public void StopScan()
  {
    this.uc_GatewayFinder.StopScan();  
    while(Addresses.Count >0)
      Thread.Sleep(500);  
  }
  

  public void StartScanning() 
  {
    // The overall deadline is 1.5 × PingTimeout (e.g. 4000 ms gives 6000 ms), and its tick ends
    // the scan even if pings remain.
    timer2.Interval = this.PingTimeout + (this.PingTimeout/2);
    timer2.Enabled = true;

    try
     {
    uc_GatewayFinder.SetDisplayMode(2); 
    this.Addresses.Clear();

      // Example: a Subnet ending in ".10" with IP_End "20" queues .10 through .20, 11 addresses.
      // An end below the start queues nothing. Malformed input throws here, and the catch skips
      // the whole scan, gateway finder included.
      string[] subs = this.Subnet.Split('.');
      int start = Convert.ToInt32(subs[3]);
      int ei = Convert.ToInt32(this.IP_End);
      string subnetId = subs[0] + "." + subs[1] + "." + subs[2] + ".";
      for (int i = start; i <= ei; i++)
        this.Addresses.Add(subnetId + i.ToString());


        // WaitOne returns once the new thread has removed its entry, or after 5 s, so entries are
        // handed out in order, one per thread.
        while (Addresses.Count >0)
        {
          new Thread(new ThreadStart(this.Ping)).Start();  
          waiter.WaitOne(5000);        
        }
      // Started only after every address has been given a thread.
      uc_GatewayFinder.StartScan (true, true) ;
     }
    catch{}
  }

    /// <summary>
    /// Worker entry point: it takes the head address and signals the launcher before pinging, so
    /// the launcher's next thread finds the next entry.
    /// </summary>
    private void Ping()
    {
      string address = Addresses[0];
      Addresses.RemoveAt(0);
      waiter.Set();
      Ping(address);        
    }

    private void Ping(string who) 
    {
      PingingLoop++;
      try
      {
        AutoResetEvent waiter = new AutoResetEvent(false);

        Ping pingSender = new Ping ();

        string data = "Ping";
        byte[] buffer = System.Text.Encoding.ASCII.GetBytes (data);
        int pTimeout = this.PingTimeout;
        int Retryings = 5;
        // Each attempt gets a fifth of the total, e.g. 4000 ms gives up to five tries of 800 ms.
        int timeout = pTimeout/Retryings;

        PingOptions options = new PingOptions ();
        options.DontFragment = true;
        
        bool found = false;

        int nn =0;
        // The loop stops at the first success, at TerminationRequest, or after one try when
        // Retryings was set to -1.
        for(nn=0; nn< Retryings && !found && !this.TerminationRequest; nn++)
        {
          PingReply reply = pingSender.Send(who,timeout,buffer,options);
          try
          {
            if(this.IPFound_Event == null)
                {
                  Retryings = -1;
                }

            if (reply.Status == IPStatus.Success) 
            {
              found = true;
              if(this.IPFound_Event != null)
              {
                this.IPFound_Event(reply.Address.ToString(), this.GetMacAddress(reply.Address.ToString()));
              // The name lookup runs on its own thread, so this worker finishes without waiting
              // for DNS.
              this.GetnetworkName(reply.Address.ToString());
              }
            }  
          }
          catch{}
        }
      }
      catch{}
      // Reached even when an exception was swallowed, so the counter stays balanced.
      PingingLoop--;
    }

    private void GetnetworkName (string ipAddress)
    {
      Thread thread = new Thread(new ParameterizedThreadStart(ThreadMethod));
      thread.Start (ipAddress);
    }

    /// <summary>
    /// On XP the older reverse lookup by address is used; elsewhere GetHostEntry resolves the
    /// address text.
    /// </summary>
    private void ThreadMethod(object parameter) 
    {
      try
      {
     string os = this.getOSInfo();
      if(os.Contains("XP"))
      {
        try
          {
          IPAddress addr = IPAddress.Parse(parameter.ToString());
          IPHostEntry entry = Dns.GetHostByAddress(addr);
          IPAddress[] addresses = entry.AddressList;
          String[] aliases = entry.Aliases;
          if(this.NetworkName_Event != null)
            this.NetworkName_Event(parameter.ToString(), entry.HostName);
          }
          catch
          {
          if(this.NetworkName_Event != null)
            this.NetworkName_Event( "0.0.0.0", " ");
          }
      }
        else
      try
        {
          IPHostEntry entry = Dns.GetHostEntry(parameter.ToString());
          string[] parts =  entry.HostName.Split('.');

          double Num;
          // A name of four numeric dot-separated parts means the lookup only echoed the address,
          // so no event is raised.
          if(parts.Length ==4 && double.TryParse(parts[0], out Num) &&
            double.TryParse(parts[1], out Num) &&
            double.TryParse(parts[2], out Num) &&
            double.TryParse(parts[3], out Num))
            {
              return;
            }
          
          if(this.NetworkName_Event != null)
            this.NetworkName_Event(parameter.ToString(), entry.HostName);
        }
        catch
        {
        if(this.NetworkName_Event != null)
          this.NetworkName_Event( "0.0.0.0", " ");
        }
      }// no error handling
      catch
      {
      
      }
    }

     private string GetMacAddress(string ipAddress)    
     {      
       byte[] macAddr = new byte[6];      
       uint macAddrLen = (uint)macAddr.Length;        

       IPAddress TargetIP = IPAddress.Parse(ipAddress);
       // The address bytes are reinterpreted in memory order, which is the form SendARP takes.
       Int32 remoteHost = BitConverter.ToInt32(TargetIP.GetAddressBytes(), 0);

      try
      {
        // A nonzero result, such as no ARP answer, is reported as an all-zero MAC text.
        if (SendARP(remoteHost, 0, macAddr, ref macAddrLen) != 0)
          return "00:00:00:00:00:00";
      }
      catch (DllNotFoundException)
      {
        // Mono on Linux has no iphlpapi.dll: the kernel's ARP table, which the ping just filled,
        // answers instead (lines "address type flags MAC mask device").
        foreach (string line in System.IO.File.ReadAllLines("/proc/net/arp"))
        {
          // Splitting on null separators splits on whitespace; column 3 is the hardware address
          // column.
          string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
          if (f.Length > 3 && f[0] == ipAddress)
            return f[3];
        }
        return "00:00:00:00:00:00";
      }

      // The length reported by SendARP is used, and each byte is written as two lowercase hex
      // digits joined by colons.
      string[] macAddressParts = new string[macAddrLen];
      for (int i = 0; i < macAddrLen; i++)      
        macAddressParts[i] = macAddr[i].ToString("x2");        

      return string.Join(":", macAddressParts);
     }              

       

private void button2_Click(object sender, System.EventArgs e)
{
  this.StopScanning();
}

    /// <summary>
    /// Fires every 1000 ms, as set in the designer code.
    /// </summary>
    private void timer3_Tick(object sender, EventArgs e)
    {
      this.IncrementProgressbar();
    }

    private delegate void IncrementProgressbar_Callback();

    /// <summary>
    /// Marshals onto the UI thread when needed. Otherwise it blinks the label and advances the bar
    /// one step. Once the bar reaches Maximum the increment throws and the exception is swallowed,
    /// so the bar stays full while the label keeps blinking.
    /// </summary>
    private void IncrementProgressbar()
    {
      if (this.progressBar1.InvokeRequired)
      {
        IncrementProgressbar_Callback cb =
          new IncrementProgressbar_Callback(this.IncrementProgressbar);
        this.Invoke (cb, null);
      }
      else
      {
        try
        {
          this.label1.Visible = !this.label1.Visible;
          this.progressBar1.Value += 1;
        }
        catch
        {}
      }
    }

    /// <summary>
    /// Fires at the overall deadline set in StartScanning.
    /// </summary>
    private void timer2_Tick(object sender, EventArgs e)
    {
      this.StopScanning();
    }

    /// <summary>
    /// Получение типа ОС на которой запущена программа
    /// </summary>
    private string getOSInfo()
    {//Get Operating system information.
      OperatingSystem os = Environment.OSVersion;//Get operating system information.
      Version vs = os.Version;//Get version information about the os.

      string OS="";

      // Maps the Windows NT version to a label: 5.0 is "2000", other 5.x "XP", 6.0 "Vista", other
      // 6.x "7". Non-NT platforms and other major versions give "". Only "XP" changes behaviour,
      // in ThreadMethod.
      if(os.Platform == PlatformID.Win32NT)//If the platform is Windows NT, use the Windows NT calls.
        {
          switch (vs.Major)
            {
            case 3:
                  OS = "NT 3.51";
                  break;
            case 4:
                OS = "NT 4.0";
                break;
             case 5:
                if(vs.Minor == 0)
                  OS = "2000";
                else OS = "XP";
                  break;
             case 6:
                 if (vs.Minor == 0)
                     OS = "Vista";
                 else OS = "7";
                     break;
           }
        }
      return OS;
    }
  }
}
