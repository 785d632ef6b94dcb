/*
 * A StringWriter that fills the given StringBuilder but reports a caller-chosen Encoding, so XML
 * writers declare that encoding instead of UTF-16.
 */
using System.IO ;
using System.Text ;

namespace AllaRia.Core
{
	public class StringWriterWithEncoding : StringWriter 
	{
		private Encoding m_encoding ;

		public StringWriterWithEncoding(StringBuilder sb, Encoding encoding) 
			: base ( sb ) 
		{
			m_encoding = encoding ;
		}

		public override Encoding Encoding 
		{
			get 
			{
				return m_encoding ;
			}
		}
	}
}
