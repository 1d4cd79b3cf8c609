using System;
using System.Windows.Forms;
using HLUtilities;

namespace HLUserRegistration
{
	/// <summary>
	/// Start-up registration check. RegistrationNeeded asks the ELAN server for this PC's
	/// registration record (user ID -1, PC name, Windows login) on the calling thread. The job's
	/// timeouts bound the wait: 10 s to connect, then about 30 s for an answer.
	/// </summary>
	public class UserRegistration : Communicator
	{
		private CallbackTraceOutput outputTrace;
		private CallbackTraceOutput outputError;
		private UserDef user;

		public UserRegistration(CallbackTraceOutput outputTrace, CallbackTraceOutput outputError)
			: base(outputTrace, outputError, null)
		{
			this.outputTrace = outputTrace;
			this.outputError = outputError;
		}

		/// <summary>The registered user ID, or -1 when no record was received.</summary>
		public int ID { get { return user != null ? user.ID : -1; } }

		/// <summary>
		/// True when the server returned no registration record for this PC, including when it
		/// could not be reached.
		/// </summary>
		public bool RegistrationNeeded()
		{
			ThreadProc();
			return user == null || user.ID <= 0;
		}

		public void RegisterUser()
		{
			string message = "No g!Tools registration was found for this PC.";
			if (sLastError != "")
				message += "\r\r" + sLastError;
			MessageBox.Show(message, "Registration", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		protected override void ThreadProc()
		{
			Job job = new Job(-1, Environment.MachineName, Environment.UserName, outputTrace, outputError);
			job.Run();
			user = job.ResponseReceived ? job.User : null;
			sLastError = job.LastError;
		}

		protected override void Connect()
		{
		}

		/// <summary>Runs the registration query on the calling thread.</summary>
		private class Job : CommunicatorServersoft_GetUserRegistration
		{
			public Job(int userID, string namePC, string login, CallbackTraceOutput trace, CallbackTraceOutput error)
				: base(userID, namePC, login, trace, error, null)
			{
			}

			public void Run()
			{
				ThreadProc();
			}
		}
	}
}
