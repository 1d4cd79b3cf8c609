/*
 * An exception type that can format itself, with the message of every nested inner exception and
 * its stack trace, as one report under a heading the caller supplies.
 */
using System;

namespace HLUtilities
{
    public class ExceptionHL : System.Exception
    {
        public ExceptionHL()
        {
        }
        /// <summary>
        /// Copies only the message and inner exception of e, not e itself, so e's own stack trace
        /// is not carried over.
        /// </summary>
        public ExceptionHL(Exception e)
            : base(e.Message, e.InnerException)
        {
        }
        public ExceptionHL(string sMessage)
            : base(sMessage)
        {
        }
        public ExceptionHL(string sMessage, Exception InnerException)
            : base(sMessage, InnerException)
        {
        }

        public string ErrorMessage(string sErrorHeader)
        {
            string sHeader = string.Format("{0}\r\n\r\nError: {1}", sErrorHeader, Message);

            for (Exception e = InnerException; e != null; e = e.InnerException )
            {
                sHeader += "\r\n\r\nInner Error: " + e.Message;
            }

            sHeader += "\r\n\r\nStack Trace:\r\n\r\n" + StackTrace;

            return sHeader;
        }
    }
}
