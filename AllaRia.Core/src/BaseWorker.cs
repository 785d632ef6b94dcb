/*
 * Runs a typed background job: the constructor hooks OnDoBaseWork to DoWork. That handler stamps
 * the start time, names an unnamed worker thread and casts the RunWorkerAsync argument to T into
 * ExecParams. It then calls the subclass's OnDoWork and stamps the end time whether that returns
 * or throws.
 */
using System;
using System.ComponentModel;
using System.Threading;

using AllaRia.Core.AppServices;
using AllaRia.Core.Message;


namespace AllaRia.Core
{
	public abstract class BaseWorker <T> : BackgroundWorker
	{
		public BaseWorker() : base()
		{
			this.DoWork += new System.ComponentModel.DoWorkEventHandler(OnDoBaseWork);
		}

		public DateTime StartTime
		{
			get { return _startTime; }
		}
		public DateTime EndTime
		{
			get { return _endTime; }
		}
		// enddate - starttime
		public TimeSpan Duration
		{
			get { return EndTime - StartTime; }
		}
		public T ExecParams
		{
			get { return _execParams; }
		}
		protected void SetParams(object obj)
		{
			_execParams = (T)obj;
		}
		protected virtual void OnDoBaseWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			_startTime = DateTime.Now;
			// Until the work ends, Duration reads zero.
			_endTime = StartTime;

			// A thread's name can be set only once, so a thread that already has a name keeps it.
			if (Thread.CurrentThread.Name == null)
			{
				if (e.Argument is INamedObject)
				{
					Thread.CurrentThread.Name = ((INamedObject)e.Argument).Name;
				}
				else
				{
					Thread.CurrentThread.Name = "BaseWorker (No Name)";
				}
			}
			SetParams(e.Argument);
			try
			{
				OnDoWork(sender, e);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				_endTime = DateTime.Now;
			}
		}
		public abstract void OnDoWork(Object sender, System.ComponentModel.DoWorkEventArgs e);

		#region private data
		private DateTime _startTime;
		private DateTime _endTime;
		private T _execParams;
		#endregion
	}

}
