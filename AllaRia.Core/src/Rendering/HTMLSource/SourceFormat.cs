using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace AllaRia.Core.Rendering.HTMLSource
{
	/// <summary>
	/// Turns source text into HTML: a div of class "code" holding a pre block, with the tokens
	/// found by CodeRegex wrapped in spans whose classes a style sheet colours. Each span is closed
	/// at the end of its line, so line numbers (class "lnum") and alternate-line shading (class
	/// "alt") can wrap whole lines.
	/// </summary>
	public abstract class SourceFormat
	{
		private bool _lineNumbers;
		private bool _alternate;
		private int _tabSpaces = 4;

		public bool LineNumbers
		{
			get { return _lineNumbers; }
			set { _lineNumbers = value; }
		}

		public bool Alternate
		{
			get { return _alternate; }
			set { _alternate = value; }
		}

		public int TabSpaces
		{
			get { return _tabSpaces; }
			set { _tabSpaces = value; }
		}

		/// <summary>
		/// Finds the tokens to colour; MatchEval gives the HTML of each match.
		/// </summary>
		protected abstract Regex CodeRegex { get; }

		protected abstract string MatchEval(Match match);

		/// <summary>
		/// Null is treated as empty text, which still gives one line, and so one line number when
		/// LineNumbers is set.
		/// </summary>
		public string FormatCode(string source)
		{
			if (source == null) source = string.Empty;
			// Line endings are made '\n' first, so "\r\n" counts as one break for the patterns and
			// for the Split below.
			source = source.Replace("\r\n", "\n").Replace('\r', '\n');
			// Tabs are expanded before matching, so match indices and output columns agree. A
			// negative TabSpaces counts as 0, which drops tabs.
			source = source.Replace("\t", new string(' ', Math.Max(0, TabSpaces)));

			StringBuilder html = new StringBuilder();
			int pos = 0;
			// Matches come in order and never overlap, so each stretch of text between them is
			// encoded exactly once.
			foreach (Match m in CodeRegex.Matches(source))
			{
				html.Append(Encode(source.Substring(pos, m.Index - pos)));
				html.Append(MatchEval(m));
				pos = m.Index + m.Length;
			}
			html.Append(Encode(source.Substring(pos)));

			// Splitting happens after tokens are wrapped. Span has already closed and reopened
			// tags at each '\n', so every line holds balanced markup.
			string[] lines = html.ToString().Split('\n');
			int width = lines.Length.ToString().Length;
			StringBuilder sb = new StringBuilder("<div class=\"code\"><pre>");
			for (int i = 0; i < lines.Length; i++)
			{
				if (i > 0) sb.Append('\n');
				// Odd indexes are shaded, which are the 2nd, 4th, 6th… lines as shown.
				bool alt = Alternate && i % 2 == 1;
				if (alt) sb.Append("<span class=\"alt\">");
				if (LineNumbers)
					sb.AppendFormat("<span class=\"lnum\">{0}: </span>", (i + 1).ToString().PadLeft(width));
				sb.Append(lines[i]);
				if (alt) sb.Append("</span>");
			}
			sb.Append("</pre></div>");
			return sb.ToString();
		}

		protected static string Encode(string text)
		{
			return WebUtility.HtmlEncode(text);
		}

		/// <summary>
		/// Wraps text in a span of the class, closing and reopening it at each line break.
		/// </summary>
		protected static string Span(string cssClass, string text)
		{
			string open = "<span class=\"" + cssClass + "\">";
			return open + Encode(text).Replace("\n", "</span>\n" + open) + "</span>";
		}
	}

	/// <summary>
	/// Formatter for languages made of comments, strings, preprocessor lines and keywords; the
	/// keyword and pattern lists come from the subclass.
	/// </summary>
	public abstract class CodeFormat : SourceFormat
	{
		private Regex _regex;

		/// <summary>Keywords separated by spaces.</summary>
		protected abstract string Keywords { get; }
		protected abstract string CommentPattern { get; }
		protected abstract string StringPattern { get; }
		/// <summary>Null when the language has no preprocessor.</summary>
		protected virtual string PreprocessorPattern { get { return null; } }
		protected virtual bool CaseSensitive { get { return true; } }

		protected override Regex CodeRegex
		{
			get
			{
				// The pattern is built on first use and cached. Subclass properties are read only
				// once per instance.
				if (_regex == null)
				{
					string kw = string.Join("|", Array.ConvertAll(Keywords.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), Regex.Escape));
					// Alternation order is priority: a quote inside a comment does not start a
					// string, and a keyword inside a comment or string is not coloured on its own.
					string pattern = "(?<rem>" + CommentPattern + ")|(?<str>" + StringPattern + ")";
					if (PreprocessorPattern != null)
						pattern += "|(?<preproc>" + PreprocessorPattern + ")";
					pattern += "|(?<kwrd>\\b(?:" + kw + ")\\b)";
					// Multiline lets '^' in a preprocessor pattern match at each line start.
					// Singleline lets '.' in a block comment run across line breaks.
					RegexOptions opts = RegexOptions.Multiline | RegexOptions.Singleline;
					if (!CaseSensitive) opts |= RegexOptions.IgnoreCase;
					_regex = new Regex(pattern, opts);
				}
				return _regex;
			}
		}

		protected override string MatchEval(Match match)
		{
			// Group names double as CSS class names and are checked in the same priority order as
			// the pattern.
			foreach (string group in new string[] { "rem", "str", "preproc", "kwrd" })
			{
				if (match.Groups[group].Success)
					return Span(group, match.Value);
			}
			return Encode(match.Value);
		}
	}

	public class CSharpFormat : CodeFormat
	{
		public CSharpFormat()
		{
		}

		protected override string Keywords
		{
			get
			{
				return "abstract as base bool break byte case catch char checked class const continue decimal default delegate do double else enum event explicit extern false finally fixed float for foreach get goto if implicit in int interface internal is lock long namespace new null object operator out override params partial private protected public readonly ref return sbyte sealed set short sizeof stackalloc static string struct switch this throw true try typeof uint ulong unchecked unsafe ushort using value var virtual void volatile where while yield";
			}
		}

		protected override string CommentPattern
		{
			// The line comment stops before '\n', so the line break stays outside the span.
			get { return @"/\*.*?\*/|//[^\n]*"; }
		}

		protected override string StringPattern
		{
			// Verbatim strings use "" for a quote and may run over lines. Regular string and char
			// literals end at a line break.
			get { return @"@""(?:""""|[^""])*""|""(?:\\.|[^""\\\n])*""|'(?:\\.|[^'\\\n])*'"; }
		}

		protected override string PreprocessorPattern
		{
			// Only spaces may come before '#'. Indenting tabs have already been turned into spaces
			// by FormatCode.
			get { return @"^[ ]*\#[^\n]*"; }
		}
	}

	public class JavaScriptFormat : CodeFormat
	{
		public JavaScriptFormat()
		{
		}

		protected override string Keywords
		{
			get
			{
				return "break case catch class const continue debugger default delete do else export extends false finally for function if import in instanceof let new null return super switch this throw true try typeof undefined var void while with yield";
			}
		}

		protected override string CommentPattern
		{
			get { return @"/\*.*?\*/|//[^\n]*"; }
		}

		protected override string StringPattern
		{
			get { return @"""(?:\\.|[^""\\\n])*""|'(?:\\.|[^'\\\n])*'"; }
		}
	}

	public class VisualBasicFormat : CodeFormat
	{
		public VisualBasicFormat()
		{
		}

		protected override string Keywords
		{
			get
			{
				return "AddHandler AddressOf And AndAlso As Boolean ByRef Byte ByVal Call Case Catch CBool CByte CChar CDate CDbl CDec Char CInt Class CLng CObj Const CShort CSng CStr CType Date Decimal Declare Default Delegate Dim DirectCast Do Double Each Else ElseIf End Enum Erase Error Event Exit False Finally For Friend Function Get GetType GoTo Handles If Implements Imports In Inherits Integer Interface Is IsNot Let Lib Like Long Loop Me Mod Module MustInherit MustOverride MyBase MyClass Namespace New Next Not Nothing NotInheritable NotOverridable Object Of On Option Optional Or OrElse Overloads Overridable Overrides ParamArray Partial Private Property Protected Public RaiseEvent ReadOnly ReDim RemoveHandler Resume Return Select Set Shadows Shared Short Single Static Step Stop String Structure Sub SyncLock Then Throw To True Try TypeOf Until Using When While With WithEvents WriteOnly Xor";
			}
		}

		protected override string CommentPattern
		{
			// REM counts only as a whole word. Case is ignored because CaseSensitive is false.
			get { return @"'[^\n]*|\bREM\b[^\n]*"; }
		}

		protected override string StringPattern
		{
			// A doubled quote inside a string is a literal quote. A string never crosses a line
			// break.
			get { return @"""(?:""""|[^""\n])*"""; }
		}

		protected override string PreprocessorPattern
		{
			get { return @"^[ ]*\#[^\n]*"; }
		}

		protected override bool CaseSensitive
		{
			get { return false; }
		}
	}

	/// <summary>
	/// Formatter for HTML and XML: comments, tag names, attribute names and attribute values.
	/// </summary>
	public class HtmlFormat : SourceFormat
	{
		/// <summary>
		/// attrs is lazy, so a closing "/&gt;" or "?&gt;" goes to end: "&lt;br/&gt;" splits into
		/// tag "&lt;br", attrs "" and end "/&gt;".
		/// </summary>
		private static readonly Regex _regex = new Regex(@"(?<rem><!--.*?-->)|(?<tag><[!/?]?[\w:.\-]+)(?<attrs>[^<>]*?)(?<end>[/?]?>)", RegexOptions.Singleline);
		/// <summary>
		/// eq and val are optional, so a bare attribute such as "disabled" is coloured as a name
		/// only. Unquoted values stop at whitespace, a quote or '&gt;'.
		/// </summary>
		private static readonly Regex _attrRegex = new Regex(@"(?<name>[\w:.\-]+)(?<eq>\s*=\s*)?(?<val>""[^""]*""|'[^']*'|[^\s""'>]+)?", RegexOptions.Singleline);

		public HtmlFormat()
		{
		}

		protected override Regex CodeRegex
		{
			get { return _regex; }
		}

		protected override string MatchEval(Match match)
		{
			if (match.Groups["rem"].Success)
				return Span("rem", match.Value);

			StringBuilder sb = new StringBuilder();
			sb.Append(Span("tag", match.Groups["tag"].Value));
			string attrs = match.Groups["attrs"].Value;
			int pos = 0;
			foreach (Match a in _attrRegex.Matches(attrs))
			{
				// Text between attributes, mostly whitespace, is encoded but not wrapped.
				sb.Append(Encode(attrs.Substring(pos, a.Index - pos)));
				sb.Append(Span("attr", a.Groups["name"].Value));
				if (a.Groups["eq"].Success)
					sb.Append(Encode(a.Groups["eq"].Value));
				if (a.Groups["val"].Success)
					sb.Append(Span("attrval", a.Groups["val"].Value));
				pos = a.Index + a.Length;
			}
			sb.Append(Encode(attrs.Substring(pos)));
			sb.Append(Span("tag", match.Groups["end"].Value));
			return sb.ToString();
		}
	}
}
