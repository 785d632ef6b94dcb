/*
 * Turns an exception raised while fetching a WSDL into a message for the user. The single static
 * method first searches the exception text for the HTTP codes 401 and 502. It then maps a
 * WebException status of name resolution failure, timeout or trust failure to fixed advice. Other
 * statuses fall back to the exception's own text, and anything without a non-Success web status
 * gets a generic message.
 */
namespace AllaRia.WebServices
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Web.Services;

    /// <summary>
    /// Translates web service errors to friendly message strings.
    /// </summary>
    public class WebExceptionFriendlyMsg
    {
        /// <summary>
        /// Translates the Exception given to a friendly message describing the error.
        /// </summary>
        /// <param name="ex">An Exception object that indicates the source of the error.</param>
        /// <returns>A System.String containing the error message.</returns>
        public static string GetWSDLMessage(Exception ex)
        {
            string message = null;
            // Success marks "no web status", so a non-WebException, or a WebException reporting
            // Success, reaches the generic final branch.
            WebExceptionStatus errStatus = WebExceptionStatus.Success;

            // match against specific errors            
            bool authError = (ex is WebException && ex.Message.IndexOf("(401)") > 0);
            // The codes are found by text search. IndexOf > 0 needs the code after the first
            // character. A message holding both codes gets the credentials text, because 401 is
            // tested first.
            bool powerShoppingError = (ex is WebException && ex.Message.IndexOf("(502)") > 0);

            if (ex is WebException)
            {
                WebException webEx = (WebException)ex;
                errStatus = webEx.Status;
            }

            // try to match on this specific error
            if (authError)
            {
                message = "Please check your credentials.";
            }
            else if (powerShoppingError)
            {
                message = "A Bad Gateway (502) error occurred on the server machine. Please test again.";
            }
            else if (errStatus != WebExceptionStatus.Success)
            {
                // Only three statuses get their own text; others, such as ProtocolError, leave
                // message null for the fallback below.
                switch (errStatus)
                {
                    case WebExceptionStatus.NameResolutionFailure:
                        message = "The name of the WSDL location failed to resolve. Please check that your " +
                            "WSDL location is correct and valid.";
                        break;
                    case WebExceptionStatus.Timeout:
                        message = "The request for the WSDL timed out. Please test again.";
                        break;
                    case WebExceptionStatus.TrustFailure:
                        message = "The location for your WSDL appears to be untrusted, due to an " +
                            "SSL certificate problem with the host site.\r\n\r\nTip: You can ignore SSL " +
                            "trust errors when retrieving the WSDL by selecting 'Ignore SSL " +
                            "Validation...' by selecting the Options | Services page from the " +
                            "application Start menu.";
                        break;
                    default:
                        break;
                }

                // no specific error
                if (message == null)
                {
                    message = ex.Message;

                    // The is test already rules out null. A socket-level cause adds its own
                    // message on a second line after the outer message.
                    if ((ex.InnerException != null) && (ex.InnerException is SocketException))
                    {
                        message += string.Format("\r\n{0}", ex.InnerException.Message);
                    }
                }
            }
            else
            {
                // default if nothing else matches
                message = "There was a problem retrieving the WSDL from the given location.";
            }

            return message;
        }
    }
}
