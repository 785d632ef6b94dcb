using System;
using System.IO;
using System.Linq;
using System.Drawing;

namespace AllaRia.Core
{
    /// <summary>
    /// Analyzes content trying to determine its true identity.    
    /// </summary>
    public class ContentDetector
    {
        /// <summary>
        /// True only when every flag in valueToTest is set; for example, Text|XML tested against
        /// XML is true.
        /// </summary>
        public bool IsContentType(ContentType value, ContentType valueToTest)
        {
            return ((value & valueToTest) == valueToTest);
        }

        protected bool IsFileResult(object content)
        {
            return content != null && content.GetType()==typeof(byte[]);
        }

        /// <summary>
        /// Checks run in order and the first match wins; null matches nothing and gives Unknown.
        /// </summary>
        public  ContentType GetContentType(object content)
        {
            if (content is Exception)
                return ContentType.Exception;

            if (content is System.Drawing.Image)
                return ContentType.Image;


            if (content is System.Data.DataSet)
                return ContentType.DataSet;

            if (content is NoLockCustomClass )
                return ContentType.CustomClass;
            
            if (content is NoLockXMLFragment )
                return ContentType.XML;


            if (content is string)
            {
                ContentType contentType = ContentType.Text;

                String sContent = (String)content;
                // The whole string, not only its first line, is sampled, so CONTENT and TEXT/ may
                // match anywhere in it.
                ContentType ctype = GetFileTypeFromSample(sContent);
                // Strings always keep the Text flag; for example, an XML declaration gives
                // Text|XML.
                contentType = contentType | ctype;

                // crappy quick and dirty XML Dataset detection - according to .NET convention.
                if (ctype == ContentType.XML && IsXMLDataSet(sContent))
                    contentType = contentType | ContentType.DataSet;

                return contentType;
            }
            
            // Byte input never gets the Text flag.
            if ( content is byte[] )
                return GetTypeFromBytes((byte[])content);
     
            return ContentType.Unknown;
        }

        // Signatures of our attempted image content type match tests.
        public static Byte[] SIGNATURE_PNG = { 137, 80, 78, 71 };
        public static Byte[] SIGNATURE_GIF = { 71, 73, 70, 56, 57, 97 };
        public static Byte[] SIGNATURE_BMP = { 66, 77};
        public static Byte[] SIGNATURE_JPG = { 255, 216, 255 };
        public static Byte[] SIGNATURE_ICO = { 0, 0, 1, 0 };
        

        /// <summary>
        /// Any exception, null input included, yields Unknown, as does input with no non-blank
        /// line.
        /// </summary>
        protected ContentType GetTypeFromBytes(byte[] bytes)
        {
            // Images are tested before the zero-byte check, since image data commonly holds zero
            // bytes and would otherwise come back as Binary only.
            try
            {
                // Check for Known Image formats first.
                if (IsImage(bytes))
                    return (ContentType.Binary| ContentType.Image);
                
                // Check for binary
                if (IsBinary(bytes))
                    return ContentType.Binary;

                // HANDLE OTHER NOTE: We have to read this first line from the stream - we probably should have passed a data stream - as there may be 
                // MANY bytes on this fist line, DAMN WASTEFUL.

                // Check first line for XML Fragmentcontent format.
                // Else we'll assume it's "Text" whatever that is.
                string s = Utils.UTF8ByteArrayToString(bytes);
                StringReader sr = new StringReader(s);

                // find first non whitespace line...
                string properContent = string.Empty;
                // The empty start value makes the loop run at least once; it stops at the first
                // non-blank line or at the end of the text.
                while (properContent != null && properContent.Trim().Length == 0)
                {
                    properContent = sr.ReadLine();
                }

                if (properContent != null)
                {
                    // Only that first non-blank line decides XML or HTML, but the DataSet marker
                    // is searched for in the whole text.
                    ContentType ctype = GetFileTypeFromSample(properContent);

                    // crappy quick and dirty XML Dataset detection - according to .NET convention.
                    if ((ctype & ContentType.XML) == ContentType.XML && IsXMLDataSet(s))
                        ctype = ctype | ContentType.DataSet;

                    return ctype;
                }
            }
            catch (Exception)
            {
            }

            return ContentType.Unknown;
        }


        public bool IsImage(byte[] data)
        {
           return IsImageOfType(data, ImageContentType.Bmp) ||
                IsImageOfType(data, ImageContentType.Gif) ||
                IsImageOfType(data, ImageContentType.Ico) ||
                IsImageOfType(data, ImageContentType.Jpeg) ||
                IsImageOfType(data, ImageContentType.Png);
        }

        public bool IsImageOfType(byte[] data, ImageContentType fmt)
        {
            switch (fmt)
            {
                case ImageContentType.Bmp: return HasSignature(0, SIGNATURE_BMP, data);
                case ImageContentType.Gif: return HasSignature(0, SIGNATURE_GIF, data);
                case ImageContentType.Ico: return HasSignature(0, SIGNATURE_ICO, data);
                case ImageContentType.Jpeg: return HasSignature(0, SIGNATURE_JPG, data);
                case ImageContentType.Png: return HasSignature(0, SIGNATURE_PNG, data);
                default: return false;
            }
        }

        /// <summary>
        /// False on null data or data shorter than the signature; bytes are compared from index 0.
        /// </summary>
        protected bool HasSignature(int offset, byte[] signature, byte[] data)
        {
            if (data == null || data.Length < signature.Length)
                return false;

            for (int i = 0; i < (signature.Length); i++)
            {
                if ((data[i]) != Convert.ToInt32(signature[i]))
                    return false;
            }
            return true;
        }

        protected bool IsBinary(byte [] bytes)
        {
            // Only the first 2048 bytes are scanned; a zero byte after that is not seen.
            int maxChecked = 2048;
            for (int i = 0; i < Math.Min(bytes.Length, maxChecked); i++)
            {
                if (0 == bytes[i])
                    return true;
            }

            return false;
        }
        
        /// <summary>
        /// Also true for HTML.
        /// </summary>
        protected bool IsXMLFormat(string firstLine)
        {
            ContentType ctype = GetFileTypeFromSample(firstLine);
            return ctype == ContentType.HTML || ctype == ContentType.XML;
        }

        protected bool IsXMLDataSet(string content)
        {
            // Case-sensitive substring match anywhere in the text.
            return content.Contains( "msdata:IsDataSet");
        }
        

        // Perform a simple content type discovery of a text string.
        protected ContentType GetFileTypeFromSample(string firstLine)
        {
            ContentType detectedContent = ContentType.Unknown;

            // I know, I know crappy bruteforce...

            // check for a content type in the first line.
            String s = firstLine.Trim().ToUpper();

            // A header-style line such as "Content-Type: text/html" gives HTML, which wins over
            // XML when both match. A plain "<html>" line gives Unknown.
            if (s.Contains("CONTENT") && s.Contains("TEXT/"))
            {
                if ((s.Contains("/XML") || s.Contains("<?XML")))                
                    detectedContent = ContentType.XML;                

                if (s.Contains("/HTML"))
                    detectedContent = ContentType.HTML;
            }
            else if (s.StartsWith("<?") && s.Contains("XML"))
            {
                detectedContent = ContentType.XML;
            }

            return detectedContent;
        }
    }
}
