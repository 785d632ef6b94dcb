#define TRACE

using System;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace AllaRia.Core
{
	/// 
	/// Collection of Utility functions, both base and GUI (Windows Forms) assembly
	/// based.
	/// 
	public partial class Utils
	{
		public const string DEFAULT_BIN_FILE_EXTENSION = ".binobj" ;

		#region Math Utilities
		public static bool IsEven( int val )
		{
			// Tests the low bit, which also holds for negatives: -3 & 1 is 1, so odd.
			return ( val & 1 ) == 0 ;
		}

		public static bool IsOdd( int val )
		{
			return ! IsEven( val ) ;
		}

		public static bool PointInRect( PointF pt, RectangleF rect )
		{
			// Edges are inclusive: a point exactly on Right or Bottom counts as inside.
			return pt.X >= rect.Left && pt.Y >= rect.Top &&
				pt.X <= rect.Right && pt.Y <= rect.Bottom ;
		}
		#endregion

		#region Type/Object Utilities

		/// 
		/// Resizes the passed array by redefining the array and copying old items
		/// to the new array.
		/// 
		/// Type of the array passed
		/// A reference to the array itself - note the array is obviously redefined
		/// too.
		/// Number of elements in the new array
		public static void Resize<T> ( ref T[] source, int newSize )
		{
			// A null source gets a new default-filled array; an equal length keeps the same
			// instance. Shrinking keeps the first newSize items, and growing pads with defaults.
			if ( source == null )
				source = new T[ newSize ] ;
			else
				if ( source.Length != newSize )
			{
				T[] newarr = new T [ newSize ] ;
				Array.Copy ( source, 0, newarr, 0, newSize > source.Length ? source.Length : newSize ) ;
				source = newarr ;
			}
		}

		public static bool IsNullable( Type T )
		{
			// Matches on the type name prefix, so int? gives true.
			return T.FullName.StartsWith( "System.Nullable" ) ;
		}
		/// 
		/// Resizes the passed array by redefining the array.
		/// 
		public static Array ResizeArray ( Array oldArray, int newSize )
		{
			// The element type comes from the runtime array, so a string[] stays a string[]. The
			// input array is left unchanged.
			int oldSize = oldArray.Length ;
			Type elementType = oldArray.GetType().GetElementType() ;
			Array newArray = Array.CreateInstance ( elementType, newSize ) ;
			int preserveLength = Math.Min ( oldSize, newSize ) ;
			if ( preserveLength > 0 )
			{
				Array.Copy ( oldArray, newArray, preserveLength ) ;
			}
			return newArray ;
		}
		#endregion

		#region Application Helpers

		/// 
		/// Returns the folder the executing assembly was loaded from.
		/// 
		public static string GetAppRootFolder()
		{
			// This is the folder of the assembly containing Utils, not necessarily the
			// executable's.
			string binDir = Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ) ;
			return binDir ;
		}

		/// 
		/// Returns the application version string used for the about page.
		/// 
		public static string GetAppVersionString()
		{
			Assembly asm = Assembly.GetCallingAssembly() ;

			Version ver = asm.GetName().Version ;

			return string.Format ( "{0}.{1}.{2} rev {3}", ver.Major, ver.Minor, ver.Build, ver.Revision ) ;
		}
		#endregion

		#region Image Utilities

		#region Image to Byte Rendering
		/// 
		/// Converts a byte array in UTF8 to a string
		/// 
		public static string UTF8ByteArrayToString ( byte[] characters )
		{
			UTF8Encoding encoding = new UTF8Encoding() ;
			string constructedString = encoding.GetString ( characters ) ;
			return ( constructedString ) ;
		}

		/// 
		/// Converts a string into a byte array in UTF8
		/// 
		public static byte[] StringToUTF8ByteArray ( string pXmlString )
		{
			UTF8Encoding encoding = new UTF8Encoding() ;
			byte[] byteArray = encoding.GetBytes ( pXmlString ) ;
			return byteArray ;
		}
		public static byte[] Bitmap2Bytes( Image bmp )
		{
			return Bitmap2Bytes( bmp, ImageFormat.Bmp ) ;
		}

		public static byte[] Bitmap2Bytes( Image bmp, ImageFormat fmt )
		{
			MemoryStream stream = new MemoryStream() ;
			bmp.Save( stream, fmt ) ;

			return stream.ToArray() ;
		}

		public static Bitmap Bytes2Bitmap( byte[] bytes )
		{
			// The stream stays open because a Bitmap built from a stream needs that stream for its
			// whole lifetime.
			MemoryStream stream = new MemoryStream( bytes ) ;
			return new Bitmap( stream ) ;
		}
		#endregion

		#endregion

		#region File Utilities

		public static byte[] LoadByteArray( string filename )
		{
			byte[] bytes = null ;
			using ( BinaryReader rdr = new BinaryReader( File.Open( filename, FileMode.Open, FileAccess.Read ) ) )
			{
				// The buffer is sized to the file length at open time.
				bytes = new byte[ rdr.BaseStream.Length ] ;
				rdr.Read( bytes, 0, bytes.Length ) ;
			}
			return bytes ;
		}

		#endregion

		#region Name/String Formatting Utilities
		public static string GetContractedFilename( string filename, int maxPathLength )
		{
			return GetContractedFilename( filename, maxPathLength, GetAppRootFolder() ) ;
		}
		/// 
		/// Returns a contracted version of a filename's path if it is too long. 
		/// This method contracts a browser supplied filename into something
		/// that isn't too long to display.
		/// 
		public static string GetContractedFilename( string filename, int maxPathLength, string rootDir )
		{
			string contractStr = "..." ;
			string sDisplay = filename ;

			// The root prefix matches ignoring case and becomes "...", e.g. root "C:\App" turns
			// "C:\App\Docs\a.txt" into "...\Docs\a.txt".
			if( rootDir != null && rootDir.Trim().Length > 0 && sDisplay.StartsWith( rootDir, true, null ) )
			{
				sDisplay = contractStr + sDisplay.Substring( rootDir.Length ) ;
			}

			// *** Display path - if to long add leading ...\
			if ( Path.GetDirectoryName ( sDisplay ).Length > maxPathLength )
			{
				string lcText = sDisplay.Substring(maxPathLength ) ;
				int lnIndex = lcText.IndexOf( Path.DirectorySeparatorChar);
				if ( lnIndex > 0 )
					lcText = lcText.Substring ( lnIndex ) ;
				sDisplay = string.Format("{0}{1}", contractStr,lcText);
			}
			return ( sDisplay ) ;
		}

		public static string FormatByteSize( long size )
		{
			return FormatByteSize( string.Empty, size, true ) ;
		}

		public static string FormatByteSize( long size, bool includeTotalBytes )
		{
			return FormatByteSize( string.Empty, size, includeTotalBytes ) ;
		}

		public static string FormatByteSize( string prefix, long size, bool includeTotalBytes )
		{
			string sBytes = includeTotalBytes ? string.Format( "({0:0,0} bytes)", size ) : string.Empty ;

			// Zero gives an empty string. Below 1024 the byte count is shown alone with no total.
			// 1536 gives "1.5 KB (1,536 bytes)", and from 1000 KB on, 2097152 gives "2.00 MB".
			// Separators follow the current culture.
			if ( size == 0 )
				return string.Empty ;
			else if ( size < 1024 )
				return string.Format( "{0}{1} Bytes", prefix, size ) ;

			double dSize = size / 1024d ;
			if ( dSize < 1000 )
				return string.Format( "{0}{1:0.0} KB {2}", prefix, dSize, sBytes ) ;

			double dGigs = dSize / 1024 ;
			return string.Format( "{0}{1:0.00} MB {2}", prefix, dGigs, sBytes ) ;
		}

		public static string FormatMilliseconds( long milli )
		{
			return FormatMilliseconds( string.Empty, milli, true ) ;
		}

		public static string FormatMilliseconds( long milli, bool includeTotal )
		{
			return FormatMilliseconds( string.Empty, milli, includeTotal ) ;
		}

		public static string FormatMilliseconds( string prefix, long milli, bool includeTotal )
		{
			string sTotal = includeTotal ? string.Format( "({0:0,0} ms)", milli ) : string.Empty ;

			// Below one second the value is shown plain. 1500 gives "1.5 sec (1,500 ms)"; minutes
			// start at 1,000,000 ms, so 1,200,000 gives "20.00 min".
			if ( milli < 1000 )
				return  string.Format( "{0}{1} ms", prefix, milli ) ;
			double dSec = (double)milli / (double)1000 ;
			if ( dSec < 1000 )
				return string.Format( "{0}{1:0.0} sec {2}", prefix, dSec, sTotal ) ;
			double dMin = (double)dSec / (double)60 ;
			return string.Format( "{0}{1:0.00} min {2}", prefix, dMin, sTotal ) ;
		}

		public static string FormatFirstAndLastName( string firstName, string lastName )
		{
			return FormatFirstAndLastName( firstName, lastName, true, null ) ;
		}

		public static string FormatFirstAndLastName( string firstName, string lastName, string defaultValue )
		{
			return FormatFirstAndLastName( firstName, lastName, true, defaultValue ) ;
		}

		public static string FormatFirstAndLastName( string firstName, string lastName,
			bool lastBeforeFirst,
			string defaultValue )
		{
			// Null, empty and whitespace-only parts all count as missing. By default "John" and
			// "Smith" give "Smith, John", or "John, Smith" with lastBeforeFirst false. One part
			// alone is returned bare, and with none the default is returned.
			string sFirst = null ;
			if ( firstName != null )
				sFirst = firstName.Trim() ;
			if ( sFirst == string.Empty )
				sFirst = null ;

			string sLast = null ;
			if ( lastName != null )
				sLast = lastName.Trim() ;
			if ( sLast == string.Empty )
				sLast = null ;

			if ( sLast != null && sFirst != null )
			{
				return string.Format( "{0}, {1}", 
					lastBeforeFirst ? sLast : sFirst, lastBeforeFirst ? sFirst : sLast ) ;
			}
			else if ( sLast == null && sFirst != null )
			{
				return sFirst ;
			}
			else if ( sFirst == null && sLast != null )
			{
				return sLast ;
			}

			return defaultValue ;
		}


		/// 
		/// Formats an all lower case or PascalCased string into  multiword string (space separated). Example:
		/// WordsFromPascal -> Words from Pascal.
		/// 
		/// String to be parsed
		/// A string with Pascal casing replaced with a space separated string. Example: 
		/// ProductSale -> Product Sale.
		public static string FormatWordsFromPascal( string pascalCasedString )
		{
			// Examples: OneFineDayIn2004
			string result = pascalCasedString;
			
			// lower followed by upper
			// [^A-Z][A-Z] -> [0]<space>[1]
			result = Regex.Replace(result, "([^A-Z])([A-Z])", "$1 $2").Trim();
			
			// two upper followed by lower
			// [A-Z][A-Z][^A-Z] -> [0]<space>[1][2]
			result = Regex.Replace(result, "([A-Z])([A-Z])([^A-Z])", "$1 $2$3").Trim();

			// letter followed by a number
			// [A-Za-z][0-9] -> [0]<space>[1]
			result = Regex.Replace(result, "([A-Za-z])([0-9])", "$1 $2").Trim();

			// a number followed by a letter
			// [0-9][A-Za-z] -> [0]<space>[1]
			result = Regex.Replace(result, "([0-9])([A-Za-z])", "$1 $2").Trim();

			// E.g. "OneFineDayIn2004" gives "One Fine Day In 2004" and "XMLFile" gives "XML File";
			// an all lower case string is returned unchanged.
			return result;
		}

		#endregion

		#region Encryption Functions

		/// 
		/// Returns an md5 hash for a string as a string.
		/// 
		/// String to be hashed.
		/// Hashed string as upper case hex digits.
		public static string GetMd5Sum ( string stringToHash )
		{
			System.Text.Encoder enc = System.Text.Encoding.Unicode.GetEncoder();
			// UTF-16 uses two bytes per char, so this buffer fits the whole string. The hash
			// covers UTF-16LE bytes, so it differs from a hash of the same text in UTF-8.
			byte[] unicodeText = new byte[stringToHash.Length * 2];
			enc.GetBytes(stringToHash.ToCharArray(), 0, stringToHash.Length, unicodeText, 0, true);

			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] result = md5.ComputeHash(unicodeText);

			// build the final string by converting each byte
			StringBuilder s = new StringBuilder();
			for (int i = 0; i < result.Length; i++)
				s.Append(result[i].ToString("X2", CultureInfo.CurrentCulture));
			
			return s.ToString();
		}
		#endregion

		#region Form/Window/Control Utilities

		public static void EnableAllChildren( Control parent, bool enable, bool recursive )
		{
			foreach ( Control ctl in parent.Controls )
			{
				ctl.Enabled = enable ;

				// Only descendants change; the parent's own state is left alone.
				if ( recursive )
					EnableAllChildren( ctl, enable, recursive ) ;
			}
		}

		public static void SetAllChildrenReadOnly( Control parent, bool readOnly, bool recursive )
		{
			foreach ( Control ctl in parent.Controls )
			{
				// Text boxes stay enabled but become read-only, and check and radio buttons keep
				// their value but stop toggling on click. Other control types are only recursed
				// into.
				if ( ctl is TextBox )
					( ctl as TextBox ).ReadOnly = readOnly ;
				else if ( ctl is Button )
					(ctl as Button).Enabled = ! readOnly ;
				else if ( ctl is CheckBox )
					(ctl as CheckBox).AutoCheck = ! readOnly ;
				else if ( ctl is RadioButton )
					(ctl as RadioButton).AutoCheck = ! readOnly ;
				else if ( ctl is ListBox )
					(ctl as ListBox).Enabled = ! readOnly ;
				else if ( ctl is ComboBox )
					(ctl as ComboBox).Enabled = ! readOnly ;

				if ( recursive )
					SetAllChildrenReadOnly( ctl, readOnly, recursive ) ;
			}
		}
		/// 
		/// Work around for the primary screen rectangle not being the bounds of 
		/// any combined set of screens.
		/// 
		public static Rectangle TrueScreenRect
		{
			get
			{
				
				// Starts from the primary working area and widens it to the union of every
				// screen's working area. Taskbars are excluded, and gaps between screens fall
				// inside the result. E.g. 1920x1040 at 0,0 plus 1280x984 at 1920,0 gives
				// 0,0,3200,1040.
				Rectangle areaRect = Screen.PrimaryScreen.WorkingArea ;
                
				int startLeft = areaRect.Left ;
				int startTop = areaRect.Top ;
				int endRight = areaRect.Right ; 
				int endBottom = areaRect.Bottom ;

				// --- iterate all screens
				foreach( Screen screen in Screen.AllScreens )
				{
					startLeft = Math.Min( startLeft, screen.WorkingArea.Left ) ;
					endRight = Math.Max( endRight, screen.WorkingArea.Right ) ;

					startTop = Math.Min( startTop, screen.WorkingArea.Top ) ;
					endBottom = Math.Max( endBottom, screen.WorkingArea.Bottom ) ;
				}

				// --- build a rect for the true screens
				Rectangle rc = new Rectangle( startLeft, startTop,
					endRight - startLeft,
					endBottom - startTop ) ;
				return rc ;
			}
		}

		#endregion
		#region Dynamic instance evaluation and property and method invocation

		public static string CreateQualifiedType( object obj )
		{
			Type t = obj.GetType() ;
			// Produces the "FullName,AssemblyFullName" form that CreateFromType passes to
			// Type.GetType.
			string typeName =  string.Format( "{0},{1}", t.FullName, t.Assembly.FullName ) ;

			return typeName ;
		}

		/// 
		///  Given a fully qualified type name (including assembly) this function will
		///  create an instance of the type.
		/// 
		///  Note: Make sure constructor args match EXTACTLY - no support for ovverloadeds with
		///  the same paramters length
		/// 
		public static object CreateFromType( string itemType )
		{
			return CreateFromType( itemType, null ) ;
		}

		public static object CreateFromType( string itemType, Object[] constructorArgs )
		{
			try
			{
				object item = null ;
				// An unknown name makes this null, and the failure that follows is rethrown
				// wrapped with the name. A null or empty argument array uses the parameterless
				// constructor.
				Type type = Type.GetType( itemType );

				if( constructorArgs != null && constructorArgs.Length > 0 )
					item = Activator.CreateInstance( type, constructorArgs );
				else
					item = Activator.CreateInstance( type );
                
				return item ;
			}
			catch ( Exception ex )
			{
				throw  new Exception ( string.Format ( "Error creating type: [{0}]. Make sure types use fully qualified names including the namespace (comma) assembly." , itemType ) , ex ) ;
			}
		}

		/// 
		/// Creates an instance of an object from an assembly loaded from file..
		/// 
		public static object CreateFromAssembly( string assemblyFile, string itemType, object[] constructorArgs )
		{
			// The type name is matched ignoring case. Null arguments select the parameterless
			// constructor, and null is returned if the type is not found.
			Assembly asm = Assembly.LoadFile( assemblyFile ) ;
			object item = asm.CreateInstance( itemType, true, 
				BindingFlags.Default,
				null,
				constructorArgs, 
				null,
				null );
			return item;
		}

		public static bool ApplyProperty( object obj, string propertyName, object value )
		{
			bool result = false ;
			Type type = obj.GetType() ;
			// Only public instance properties are found, ignoring case. Missing or read-only
			// properties and failed conversions are traced and return false rather than throw.
			// ChangeType lets e.g. the string "12" set an int property.
			PropertyInfo prop = type.GetProperty( propertyName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public );
			if ( prop != null && prop.CanWrite )
			{
				try
				{
					//try  a conversion - should work for most primitive types
					if ( ! prop.PropertyType.IsInterface )
						prop.SetValue( obj,Convert.ChangeType( value, prop.PropertyType ), null);
					else
						// for interfaces assign directly - conversion fails
						prop.SetValue( obj, value,null );
					result = true ;
				}
                catch (Exception ex)
                {
                    if (typeof(System.Threading.ThreadAbortException) != ex.GetType())
                        if (ex is System.Threading.ThreadAbortException ==false)
                            Trace.WriteLine(string.Format("Invalid property value specified {0}={1}) for object of type={2}.", propertyName, value, type.Name));
				}
			}
			else
			{
                Trace.WriteLine(string.Format("Invalid property specified ({0}={1}) for object of type={2}.", propertyName, value, type.Name));
			}

			return result ;
		}

		/// 
		/// Calls a method following a dotted path of properties to reach a final method to invoke.
		/// 
		/// Base object
		/// dot notation: Property.Property.SubProperty.Method()
		public static object InvokeMember( object obj, string memberName )
		{
			return InvokeMember( obj, memberName, null ) ;
		}

		/// 
		/// Calls a method following a dotted path of properties to reach a final method to invoke.
		/// 
		/// Base object
		/// dot notation: Property.Property.SubProperty.Method()
		public static object InvokeMember( object obj, string memberName, object[] args )
		{
			Type type = obj.GetType();
			BindingFlags flags = BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static |
				BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod;

			// Binds public or non-public, instance or static members ignoring case; null args
			// calls a parameterless member.
			return type.InvokeMember( memberName, flags, null, obj, args );
		}

		/// 
		/// Returns a Description attribute for an object.
		/// 
		public static string GetDescriptionFromAttrib( object obj )
		{
			string desc = null ;

			Type type = obj.GetType();
			// Only attributes declared on the type itself are read; none gives null.
			object[] attribs = type.GetCustomAttributes( typeof(  DescriptionAttribute ) , false );
			if ( attribs != null && attribs.Length > 0 )
			{
				DescriptionAttribute attrib = (DescriptionAttribute) attribs[0] ;
				desc = attrib.Description ;
			}
			return desc ;
		}

		public static MethodInfo[] GetMethodsWithAttribute( object obj, Type attribType )
		{
			return GetTypeMethodsWithAttribute( obj.GetType(), attribType ) ;
		}

		/// 
		/// Returns an array of methods from a type that have a method has a specific attribute.
		/// 
		public static MethodInfo[] GetTypeMethodsWithAttribute( Type objectType, Type attribType )
		{
			MethodInfo[] methods = null ;
			BindingFlags flags = BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static |
				BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod;

			MethodInfo[] allMethods = objectType.GetMethods( flags ) ;
			// Matches are packed into a full-size array that is then trimmed to the count found.
			// Method attributes are searched with inherit on, and none found gives an empty array,
			// never null.
			methods = new MethodInfo[ allMethods.Length ] ;
			int method = 0 ;
			for( int x=0; x < allMethods.Length; x++ )
			{
				MethodInfo mi = allMethods[ x ] ;
				object[] attribs = mi.GetCustomAttributes( attribType, true ) ;
				if ( attribs != null && attribs.Length > 0 )
					methods[ method++ ] = mi ;
			}

			if ( method > 0 )
				Resize<MethodInfo>( ref methods, method ) ;
			else
				methods = new MethodInfo[ 0 ] ;

			return methods ;
		}

		#endregion
	}
}
