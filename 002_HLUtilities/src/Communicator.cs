using System;
using System.Threading;

namespace HLUtilities
{
    /// <summary>
    /// Delegate for a Task Done callback
    /// (e.g. to enable controls when the task is concluded).
    /// </summary>
    /// <param name="communicator">A Communicator object that has finished its task.</param>
    public delegate void CallbackDone(Communicator communicator);
    /// <summary>
    /// The callers here always pass true for time-stamping and -1 for the indent level.
    /// </summary>
    public delegate void CallbackTraceOutput(string sMessage, bool bTimeStamped, int nIndentLevel);

    /// <summary>
    /// Interface for callback methods which are members of a
    /// class which inherits from Communicator.
    /// We need this interface in order to be able to call a Communicator member 
    /// generically.
    /// </summary>
    public interface ICommunicator
    {
        bool EnableControlsIfSucceeded();
        bool EnableControlsIfFailed();
    }
    /// <summary>
    /// Abstract interface for class which is about to spawn a thread and execute code and which
    /// needs to send trace and error output messages and status information.
    /// </summary>
    public abstract class Communicator : IDisposable, ICommunicator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Communicator"/> class.
        /// </summary>
        /// <param name="outputTrace">A delegate to a funciton for trace logging.</param>
        /// <param name="outputError">A delegate to a function for error logging.</param>
        /// <param name="callbackDone">A delegate to a function which is called when a job is done.</param>
        public Communicator(CallbackTraceOutput outputTrace, CallbackTraceOutput outputError, CallbackDone callbackDone)
        {
            this.outputTrace = outputTrace;
            this.outputError = outputError;
            this.callbackDone = callbackDone;
        }

        #region IDisposable Members
        /// <summary>
        /// Disconnects the socket connection, if there is one.
        /// </summary>
        public void Dispose()
        {
            // Dispose only disconnects, so the same instance may connect again by creating a new
            // socket.
            if (socket != null)
            {
                socket.Disconnect();
            }
        }
        #endregion

        /// <summary>
        /// Output a TRACE string to the default output.
        /// </summary>
        /// <param name="sMessage">A string to output.</param>
        protected void OutputTrace(string sMessage)
        {
            if (outputTrace != null)
            {
                outputTrace(sMessage, true, -1);
            }
        }

        /// <summary>
        /// Output an ERROR string to the default output.
        /// </summary>
        /// <param name="sMessage">A string to output.</param>
        protected void OutputError(string sMessage)
        {
            if (outputError != null)
            {
                outputError(sMessage, true, -1);
            }
        }

        /// <summary>
        /// Calls the <see cref="Done"/> callback delegate to signal that the job is finished.
        /// </summary>
        protected void Done()
        {
            if (callbackDone != null)
            {
                callbackDone(this);
            }
        }

        protected object lockCancel = new object();   // Object to lock on for cancellation (used internally).
        protected bool bCancel = false;         // TRUE = Cancel pressed
        protected string sLastWarning = "";     // Last operation WARNING message
        protected string sLastError = "";       // Last operation ERROR message


        /// <summary>
        /// Interface; all classes which inherit from Communicator must implement their own code to execute in a separate thread.
        /// </summary>
        protected abstract void ThreadProc();

        /// <summary>
        /// Interface: connection code to be implemented by all derived classes.
        /// </summary>
        protected abstract void Connect();

        #region ABSTRACT CLASSES IF UI NEEDS TO BE CHANGED AFTER THREAD EXECS
        /// <summary>
        /// Used if some UI controls need to be updated if the thread exits succesfully.
        /// Used if a callback delegate is too generic.
        /// Virtual - returns true by default.
        /// </summary>
        /// <returns><c>true</c> if controls need to be updated; otherwise, <c>false</c>.</returns>
        public virtual bool EnableControlsIfSucceeded()
        {
            return true;
        }

        /// <summary>
        /// Used if some UI controls need to be updated if the thread exits unsuccesfully.
        /// Used if a callback delegate is too generic.
        /// Virtual - returns true by default.
        /// </summary>
        /// <returns><c>true</c> if controls need to be updated; otherwise, <c>false</c>.</returns>
        public virtual bool EnableControlsIfFailed()
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Gets the last warning message.
        /// </summary>
        public string LastWarning
        {
            get { return sLastWarning; }
        }
        /// <summary>
        /// Gets the last error message.
        /// </summary>
        public string LastError
        {
            get { return sLastError; }
        }

        /// <summary>
        /// Runs the job (ThreadProc) on the calling thread; it returns when the job is done.
        /// </summary>
        public void Run()
        {
            ThreadProc();
        }

        #region Cancel/Abort
        /// <summary>
        /// Cancels the current job (and without a callback).
        /// </summary>
        public void Cancel()
        {
            // The flag is set under lockCancel because the worker thread polls it under the same
            // lock in its receive loop.
            lock (lockCancel)
            {
                bCancel = true;
            }

            // Cancelling the socket wakes a receive that is blocked, so the loop can see the flag
            // without waiting out its timeout.
            if (socket != null)
            {
                socket.Cancel();
            }
        }

        /// <summary>
        /// Aborts the current task.
        /// </summary>
        public void Abort()
        {
            if (socket != null)
            {
                socket.Cancel();
            }

            if (threadConnection != null)
            {
                // Thread.Abort raises ThreadAbortException inside the worker, so its finally
                // blocks still run.
                threadConnection.Abort();
            }
        }
        #endregion


        #region VARIABLES
        protected Thread threadConnection = null;  // The thread we will run the connector in
        #endregion

        #region PRIVATE VARIABLES
        private CallbackTraceOutput outputTrace = null;        // Trace output callback (function in the wnidow to which we talk to)
        private CallbackTraceOutput outputError = null;        // Error output callback
        private CallbackDone callbackDone = null;      // Message Complete callback
        /// <summary>
        /// Replaced on every connection attempt, so after a failed direct attempt and a relay
        /// attempt it refers to the relay socket.
        /// </summary>
        protected SocketConnection socket = null;       // Socket connection object
        #endregion PRIVATE VARIABLES
    }
}
