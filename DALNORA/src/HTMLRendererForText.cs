/*
 * Renders any object array as one HTML fragment: an optional style block, a fixed header banner,
 * then for each item a title div holding its type name and a content div holding its HTML-encoded
 * ToString text, with http URLs turned into links and CRLF turned into line breaks. Null items get
 * the title "null" and a short note instead of text.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;

namespace DALNORA
{
  /// <summary>
  /// This class handles the rendering of strings and other text objects to HTML.
  /// </summary>
  public class HTMLRendererForText : IHTMLRender
  {
    #region IHTMLRender Members
    
    private bool _userInternalStyling = true;
    /// <summary>
    /// Specifies whether to use the internally provided styling.
    /// </summary>
    public bool UseInternalStyling
    {
      get { return _userInternalStyling; }
      set { _userInternalStyling = value; }
    }
    #region Public Methods

    /// <summary>
    /// Determine if the renderer can render the specified content.
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    public bool CanRender(object[] content)
    {
      // Accepts every array, even empty ones or ones holding nulls, because Render handles null
      // items itself.
      return true;
    }

    /// <summary>
    /// Render the content.
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    public string Render(object[] content)
    {
      StringBuilder sb = new StringBuilder();

      // When false, the title and content classes used below get no styles from this method.
      if (UseInternalStyling)
      {
          sb.Append("<style type=\"text/css\">\r\n");
          sb.Append("body { font-family: arial; font-size:8pt;margin:0px;padding:0px;}\r\n");
          sb.Append(".title { font-weight:bold;padding-bottom:3px; color:#4873A3;}\r\n");
          sb.Append(".content { border-top: solid 1px #808080; border-bottom: solid 1px #808080;background-color: #ffffe1;padding:10px;width:100%;}\r\n");
          sb.Append("</style>\r\n");

      }
      const string URL_REGEXP = @"(http:\/\/([\w.]+\/?)\S*)";

      Regex regexp = new Regex(URL_REGEXP, RegexOptions.Compiled | RegexOptions.IgnoreCase);

      sb.Append("<div style='background-image: url(res://dalnora.exe/PNGIMAGE/#129); background-repeat: repeat-x;height:50px;margin-bottom:10px;color:#4873A3;vertical-align:middle;font-family: arial; font-size:12pt;font-weight: bold;'><img src='res://dalnora.exe/PNGIMAGE/#130' align='left'><br>Formatted Results</div>");
      sb.Append("<div style=''>");
      foreach (object item in content)
      {
                sb.Append(string.Format("<div class=\"title\">{0}</div>\r\n", item == null ? "null" : System.Net.WebUtility.HtmlEncode(item.GetType().FullName)));
                
                sb.Append("<div class=\"content\">\r\n");
                if (item == null)
                {
                    sb.Append("Content is a <b>NULL</b> value.");
                }
                else
                {
                    string itemString = regexp.Replace(System.Net.WebUtility.HtmlEncode(item.ToString()), @"<a href=""$1"" target=""_blank"">$1</a>");
                    // Only CRLF pairs become breaks; a lone LF stays in the output unchanged.
                    itemString = itemString.Replace("\r\n", "<br>");

                    sb.Append(itemString);
                }
                sb.Append("\r\n</div>\r\n");
      }
      sb.Append("</div>");
      return sb.ToString();
    }
    #endregion
    #endregion
  }
}
