using System;
using System.Drawing;
using System.Windows.Forms;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// Registration of this PC with the ELAN server (found through Serversoft.dat). Each call runs
	/// one job on the calling thread (10 s to connect, then about 30 s for an answer) and throws the
	/// job's error when no answer came: an error answer from the server, a timeout or no connection.
	/// </summary>
	public class UserRegistration : Communicator
	{
		private CallbackTraceOutput outputTrace;
		private CallbackTraceOutput outputError;
		private Communicator job;	// the job running now, for Cancel
		private UserDef user;

		public UserRegistration(CallbackTraceOutput outputTrace, CallbackTraceOutput outputError)
			: base(outputTrace, outputError, null)
		{
			this.outputTrace = outputTrace;
			this.outputError = outputError;
		}

		/// <summary>The registered user ID, or -1 when no record was received.</summary>
		public int ID { get { return user != null ? user.ID : -1; } }

		/// <summary>This PC's record from the last check or registration; null before the first.</summary>
		public UserDef User { get { return user; } }

		/// <summary>
		/// Asks the server for this PC's record (user ID -1, PC name, Windows login); true when
		/// there is none.
		/// </summary>
		public bool RegistrationNeeded()
		{
			user = RunJob(new CommunicatorServersoft_GetUserRegistration(-1, Environment.MachineName, Environment.UserName, outputTrace, outputError, null)).User;
			return user.ID <= 0;
		}

		/// <summary>
		/// Shows the registration form; the user fills it in and sends it, or closes it and stays
		/// unregistered.
		/// </summary>
		public void RegisterUser()
		{
			using (Form form = new Form() { Text = "g!Tools registration", ClientSize = new Size(480, 500), StartPosition = FormStartPosition.CenterScreen, TopMost = true })
			{
				RegistrationEditor editor = new RegistrationEditor(this) { Dock = DockStyle.Fill };
				editor.Registered += delegate { form.DialogResult = DialogResult.OK; };
				form.Controls.Add(editor);
				form.ShowDialog();
			}
		}

		/// <summary>
		/// Sends the record for this PC (ID -1 registers a new user, an ID updates that user);
		/// returns the ID the server gave.
		/// </summary>
		public int Register(UserDef user)
		{
			user.NamePC = Environment.MachineName;
			user.Login = Environment.UserName;
			user.ID = RunJob(new CommunicatorServersoft_RegisterUser(user, outputTrace, outputError, null)).UserID;
			user.RegistrationDate = DateTime.Now;
			this.user = user;
			return user.ID;
		}

		public RegionDef[] GetRegions()
		{
			return RunJob(new CommunicatorServersoft_GetListRegions(outputTrace, outputError, null)).Regions;
		}

		public CountryDef[] GetCountries(int iRegionID)
		{
			return RunJob(new CommunicatorServersoft_GetListCountries(iRegionID, outputTrace, outputError, null)).Countries;
		}

		public StateDef[] GetStates()
		{
			return RunJob(new CommunicatorServersoft_GetListStates(outputTrace, outputError, null)).States;
		}

		/// <summary>
		/// Cancels the job running now and every later call.
		/// </summary>
		public new void Cancel()
		{
			base.Cancel();
			lock (lockCancel)
			{
				if (job != null)
					job.Cancel();
			}
		}

		private T RunJob<T>(T job) where T : Communicator
		{
			lock (lockCancel)
			{
				if (bCancel)
					throw new Exception("Registration cancelled.");
				this.job = job;
			}
			job.Run();
			lock (lockCancel)
			{
				this.job = null;
			}
			sLastError = job.LastError;
			if (sLastError != "")
				throw new Exception(sLastError);
			return job;
		}

		protected override void ThreadProc()
		{
			RegistrationNeeded();
		}

		protected override void Connect()
		{
		}
	}
}
