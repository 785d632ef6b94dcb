/*
 * Carries one web method call: its connection, method definition and arguments, and after it runs,
 * its result or exception and its start and end times. Every property reads and writes its field
 * while locked on the instance, so a value set on one thread can be read on another.
 */
using System;

namespace AllaRia.WebServices
{
	/// <summary>
	/// This class defines a Method to be executed and maintains it's return
	/// and input arguments along with any exceptions that might have resulted
	/// from attempted execution.
	/// </summary>
	public class WebMethodToExecute
	{
		public IWSConnection Connection { 
			get { lock(this) { return _conn; }}
			set { lock(this) { _conn = value; }}
		}
		
		public WebMethodDefintion MethodDefinition {
			get { lock(this) { return _def; }}
			set { lock(this) { _def = value; }}
		}
		
		public object[] Args {
			get { lock(this) { return _args; }}
			set { lock(this) { _args = value; }}
		}
		
		public object Results {
			get { lock(this) { return _results; }}
			set { lock(this) { _results = value; }}
		}
		
		public Exception Exception
		{
            get { lock (this) { return _ex; } }
            set { lock (this) { _ex = value; } }
        }

        /// <summary>
        /// DateTime.MinValue means "not recorded yet". Until both times are set, Duration does not
        /// give the real elapsed time.
        /// </summary>
        private DateTime _start = DateTime.MinValue;
        private DateTime _end = DateTime.MinValue;
        
        public DateTime StartTime
        {
            get { lock (this) { return _start; } }
            set { lock (this) { _start = value; } }
        }

        public DateTime EndTime
        {
            get { lock (this) { return _end; } }
            set { lock (this) { _end = value; } }
        }

        public TimeSpan Duration
        {
            // For example, a start of 10:00:00 and an end of 10:00:02.5 give 2.5 seconds. The two
            // times are read under separate locks.
            get { return EndTime - StartTime; }
        }
		
		/// <summary>
		/// Leaves Args null, for a call made without arguments.
		/// </summary>
		public WebMethodToExecute( IWSConnection conn, WebMethodDefintion methodDef )
		: this(conn, methodDef, null)
		{}

        private IWSConnection _conn;
		private WebMethodDefintion _def;
		private Object[] _args;
		private Object _results;
		private Exception _ex;

		public WebMethodToExecute( IWSConnection conn, WebMethodDefintion methodDef, Object[] args ) {
			Connection = conn;
			MethodDefinition = methodDef;
			Args = args;
		}
	}
}
