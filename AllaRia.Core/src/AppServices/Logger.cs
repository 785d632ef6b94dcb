using System;
using System.ComponentModel;
using System.Diagnostics;

namespace AllaRia.Core.AppServices
{
	/// <summary>
	/// A component that handles logging various verbosity levels of content
	/// </summary>
	[Description("A component that handles logging various verbosity levels of content")]
	public class Logger : Component
	{
		/// <summary>
		/// The verbosity level of the content that is output from this logger.  Output modes can be combined.
		/// </summary>
		[Flags()]
		[Description("The verbosity level of the content that is output from this logger.")]
		public enum OutputVerbosity
		{
			/// <summary>
			/// No content will be logged.
			/// </summary>
			[Description("No content will be logged.")]
			None = 0,
			/// <summary>
			/// Message content will be logged.
			/// </summary>
			[Description("Message content will be logged.")]
			Message = 1,
			/// <summary>
			/// Debug content will be logged.
			/// </summary>
			[Description("Debug content will be logged.")]
			Debug = 2,
			/// <summary>
			/// Warnings will be logged.
			/// </summary>
			[Description("Warnings will be logged.")]
			Warnings = 4,
			/// <summary>
			/// Errors will be logged.
			/// </summary>
			[Description("Errors will be logged.")]
			Errors = 8,
			/// <summary>
			/// Exceptions will be logged.
			/// </summary>
			[Description("Exceptions will be logged.")]
			Exceptions = 16,
			/// <summary>
			/// All content will be logged.
			/// </summary>
			[Description("All content will be logged.")]
			All = 255
		}
		private LogService _output = null;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// By default the logger lets every level through; callers have to narrow Verbosity
		/// themselves to reduce output.
		/// </summary>
		private OutputVerbosity _verbosity = OutputVerbosity.All;

		/// <summary>
		/// Sepcifies the output target of this logger.
		/// </summary>
		[Description("Sepcifies the output target of this logger.")]
		[Category("Logging")]
		public LogService  OutputLog
		{
			get
			{
				//check to see if we should use the default output...if so do it
				if (_output == null)
				{
					// Any logger left without a target writes to the shared LogService.Instance.
					// Assigning null later returns it to that shared log, so the getter never
					// hands back null because of this field.
					return LogService.Instance;
				}
				//otherwise return this logger's output
				return _output;
			}
			set { _output = value; }
		}
		/// <summary>
		/// The verbosity level of this logger.
		/// </summary>
		[Description("The verbosity level of this logger.")]
		[Category("Logging")]
		public OutputVerbosity Verbosity
		{
			get { return _verbosity; }
			set
			{
				_verbosity = value;
			}
		}

		/// <summary>
		/// Logger constructor for running code
		/// </summary>
		public Logger()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Logger constructor
		/// </summary>
		public Logger(System.ComponentModel.IContainer container)
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			container.Add(this);

			// InitializeComponent must run in both constructors so that components is never null
			// when Dispose is called with disposing true.
			InitializeComponent();
		}
		/// <summary>
		/// Determines whether the Logger instance should log with the verbosity indicated.
		/// </summary>
		/// <param name="level">The level.</param>
		/// <returns></returns>
		public bool ShouldLog(OutputVerbosity level)
		{
			// The check passes only if every bit in level is also set in Verbosity. With Verbosity
			// = Message | Errors (9), ShouldLog(Errors) gives 9 & 8 = 8 and returns true.
			// ShouldLog(Errors | Debug) gives 9 & 10 = 8, not 10, and returns false.
			// ShouldLog(None) always returns true because x & 0 == 0. All is 255, so it covers
			// every defined level with bits to spare.
			return ((Verbosity & level) == level);
		}
		#region Component Designer generated code 
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:System.ComponentModel.Component"></see> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// The null check covers Dispose being reached when InitializeComponent never ran, for
			// example if container.Add threw. Only the managed container is released here, and
			// only when disposing.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
