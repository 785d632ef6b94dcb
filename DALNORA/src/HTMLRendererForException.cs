using System;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

namespace DALNORA
{
	/// <summary>
	/// This class will handle rendering exceptions to HTML.
	/// </summary>
	public class HTMLRendererForException : IHTMLRender
	{
		#region Constructors
		/// <summary>
		/// Default ctor.
		/// </summary>
		public HTMLRendererForException() : this(false) {}

		/// <summary>
		/// ctor that specifies whether to suppress stack trace.
		/// </summary>
		/// <param name="suppressStackTrace"></param>
		public HTMLRendererForException(bool suppressStackTrace)
		{
			// Passing false, as the default constructor does, keeps stack traces in the output.
			SuppressStackTrace = suppressStackTrace; 
		}
		#endregion
		#region IHTMLRender Members

		#region Members
		/// <summary>
		/// Will stack traces be suppressed from the output.
		/// </summary>
		private bool _suppressStack = false;
		#endregion
		#region Properties

		/// <summary>
		/// Will stack traces be suppressed from the output.
		/// </summary>
		public bool SuppressStackTrace
		{
			get { return _suppressStack; }
			set { _suppressStack = value; }
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Render the content.
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public string Render(object[] content)
		{
			// Every item must be an Exception, or the cast in the loop below would fail. An empty
			// array passes the check and renders an empty table.
			if (!CanRender(content))
				throw new ArgumentException("HTMLRendererForException: Unable to render content of this type.");

			StringBuilder sb = new StringBuilder();
			OnBeginRender(sb);
			foreach (Exception exception in content)
			{
				// OnBeginRender has already written the table start, so this test holds for the
				// built-in start. An override that writes nothing would make every exception be
				// skipped.
				if (sb.Length > 0)
				{
					sb.Append(GetFormattedException(exception));
				}
			}
			OnEndRender(sb);

			return sb.ToString();
		}

		/// <summary>
		/// Determine if the renderer can render the specified content.
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public bool CanRender(object[] content)
		{
			return IsContentAllOfType(content);
		}
		#endregion
		#region Protected Methods
		/// <summary>
		/// If all of the content is of the correct type, return true.
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		protected bool IsContentAllOfType(object[] content)
		{
			foreach (object o in content)
			{
				if (!(o is Exception)) return false;
			}
			return true;
		}
		#endregion

		private bool _useInternalStyling = true;
		/// <summary>
		/// Specifies whether to use the internally provided styling.
		/// </summary>
		public bool UseInternalStyling
		{
			get { return _useInternalStyling; }
			set { _useInternalStyling = value; }
		}

		/// <summary>
		/// Called when rendering styling.
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="ex"></param>
		protected virtual void OnRenderStyling(StringBuilder sb, Exception ex)
		{
			if (UseInternalStyling)
			{
				sb.Append("<style type=\"text/css\">\r\n");
				sb.Append("#exception { font-family: arial; font-size:8pt;}\r\n");
				sb.Append(".lbl { font-weight: bold; padding-right: 5px; text-align: right; vertical-align:top;}\r\n");
				sb.Append("</style>\r\n");
			}
		}
		/// <summary>
		/// Called when beginning to rendering content.
		/// </summary>
		/// <param name="sb"></param>
		protected virtual void OnBeginRender(StringBuilder sb)
		{
			// Each exception adds table rows, so this opening tag must be paired with the closing
			// tag written in OnEndRender.
			sb.Append("<table id=\"exception\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\"  width:\"100%;\">\r\n");
		}

		/// <summary>
		/// Called when done rendering the content.
		/// </summary>
		/// <param name="sb"></param>
		protected virtual void OnEndRender(StringBuilder sb)
		{
			sb.Append("</table>\r\n");
		}

		/// <summary>
		/// Called when rendering an individual exception.
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="ex"></param>
		protected virtual void OnBeginExceptionRender(StringBuilder sb, Exception ex)
		{
		}
		/// <summary>
		/// Called when rendering an individual exception.
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="ex"></param>
		protected virtual void OnEndExceptionRender(StringBuilder sb, Exception ex)
		{
		}

		/// <summary>
		/// Get the formatted exception as HTML.
		/// </summary>
		/// <returns></returns>
		protected virtual string GetFormattedException(Exception ex)
		{
			StringBuilder sb = new StringBuilder();

			OnBeginExceptionRender(sb, ex);
			// The outer TargetInvocationException only wraps the real error, so its own row is
			// left out and only its inner exceptions are shown.
			if (!(ex is TargetInvocationException))
			{
				sb.Append("<tr><td></td><td><hr></td></tr>\r\n");
				sb.Append(this.GetText(ex));
			}
			// Walks the whole inner exception chain, putting a rule line before each one, so
			// nested causes appear outermost first.
			for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
			{

				sb.Append("<tr><td></td><td><hr></td></tr>\r\n");
				sb.Append(this.GetText(inner));
			}
			OnEndExceptionRender(sb, ex);

			return sb.ToString();
		}

		/// <summary>
		/// Gets the formatted text for the exception.
		/// </summary>
		/// <returns></returns>
		protected virtual string GetText(Exception ex)
		{
			StringBuilder sb = new StringBuilder();
			// The type name and the message are HTML-encoded, so markup inside a message is shown
			// as text rather than rendered.
			sb.Append(string.Format("<tr><td class=\"lbl\">Exception:</td><td>{0}</td></tr>\r\n", System.Net.WebUtility.HtmlEncode(ex.GetType().FullName)));
			sb.Append(string.Format("<tr><td class=\"lbl\">Message:</td><td>{0}</td></tr>\r\n", System.Net.WebUtility.HtmlEncode(ex.Message)));
			if (!SuppressStackTrace)
				sb.Append(string.Format("<tr><td class=\"lbl\">Stack Trace:</td><td><pre>{0}</pre></td></tr>\r\n", System.Net.WebUtility.HtmlEncode(ex.StackTrace)));
			return sb.ToString();
		}
		#endregion
	}
}
