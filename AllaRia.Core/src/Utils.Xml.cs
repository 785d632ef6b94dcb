/*
 * Turns objects into files or XML text and back again. The binary pair writes one object graph to
 * a file with BinaryFormatter and reads it back. The XML pair serializes an array into an
 * in-memory UTF-8 stream and decodes it to a string through Utils.UTF8ByteArrayToString. It
 * reverses that by re-encoding the string as UTF-8 and reading it with DTDs prohibited.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using System.Runtime.Serialization ;
using System.Runtime.Serialization.Formatters.Binary ;
using System.Runtime.Serialization.Formatters;


namespace AllaRia.Core
{
	public partial class Utils
	{
		public class XML
		{
			#region Binary Serialization

			public static void SaveToFile( string fileName, object content )
			{
				// FileMode.Create replaces any existing file with the same name.
				using ( Stream stream = new FileStream( fileName, FileMode.Create ) )
				{
					IFormatter formatter = new BinaryFormatter();
					// Serialize the state directly to the stream.
					formatter.Serialize( stream, content);		
				}
			}

			public static object LoadFromFile( string fileName )
			{
				using ( Stream stream = new FileStream( fileName, FileMode.Open, FileAccess.Read ) )
				{
					IFormatter formatter = new BinaryFormatter();
					// Deserialize the state directly from the stream.
					return formatter.Deserialize( stream );		
				}
			}

			#endregion

			#region Xml Serialization

			public static string SerializeObjects( object[] objects )
			{
				try
				{
					string lcXML = null ;

					MemoryStream loStringWriter;

					XmlSerializer serializer;

					XmlTextWriter loXmlWriter;      

					loStringWriter = new MemoryStream();

					loXmlWriter    = new  XmlTextWriter( loStringWriter , Encoding.UTF8 ) ;
					// The serializer is built from the array's runtime type, so a Foo[] passed as
					// object[] is written as Foo[]. DeserializeObject must then be given that same
					// array type.
					serializer = new XmlSerializer( objects.GetType() );
					serializer.Serialize( loXmlWriter , objects  );
					loStringWriter = (MemoryStream) loXmlWriter.BaseStream ;
					lcXML = Utils.UTF8ByteArrayToString( loStringWriter.ToArray() );

					return lcXML;
				}
				catch(Exception E)
				{
					Console.WriteLine ( E ) ;
					// The error is logged to the console, then rethrown with its original stack
					// trace.
					throw ;
				}
			}

			public static object DeserializeObject( String pXmlizedString ,  Type objectType )
			{
				XmlSerializer ser = new XmlSerializer( objectType );

				// The text is turned back into UTF-8 bytes because XmlReader.Create reads from a
				// stream here.
				MemoryStream memoryStream = new MemoryStream( Utils.StringToUTF8ByteArray( pXmlizedString ) );

				XmlReaderSettings settings = new XmlReaderSettings() ;
				// With DTD processing prohibited and no resolver, input that contains a DOCTYPE
				// throws instead of loading external content.
				settings.DtdProcessing = DtdProcessing.Prohibit ;
				settings.XmlResolver = null ;

				using ( XmlReader reader = XmlReader.Create( memoryStream, settings ) )
				{
					// Returns an instance of objectType, which the caller must cast.
					object obj = ser.Deserialize( reader );  
					return obj;
				}
			}

			#endregion
		}
	}
}
