using Microsoft.Win32;
using System.Windows.Forms ;

namespace AllaRia.Core
{
	public partial class Utils
	{
		/// 
		/// Registry utility that links file extensions to the application.
		/// 
		public class FileExtensions
		{
			/// 
			/// Registers a new extension in the Registry
			/// 
			public static void RegisterFileExtension( string docTypeName, string docDescription, string strExt ) 
			{
				// Icon -1 registers the executable's default icon, and the open verb is added.
				RegisterFileExtension( docTypeName,docDescription, strExt, -1, true ) ;
			}

			/// 
			/// Registers an extension.
			/// 
			public static void RegisterFileExtension( string docTypeName, string docDescription, string strExt, int iconNumber, bool addOpenVerb) 
			{
				// Create the root doc entry
				RegistryKey key;

				// note - apps not running as admin probably can't update the registry
				// HKLM, so Registry.ClassesRoot.CreateSubKey may fail. Call just once
				// from an admin app to do the one time install registration
				key = Registry.ClassesRoot.CreateSubKey(docTypeName);
				key.SetValue("", docDescription);

				// create the extension link
				RegistryKey extKey = Registry.ClassesRoot.CreateSubKey(strExt);
				extKey.SetValue("", docTypeName);

				if ( addOpenVerb )
				{
					// create the open verb - commmand line
					string sCommandLine = Application.ExecutablePath + " \"%1\"" ;

					//create the new shell key
					RegistryKey newkey = key.CreateSubKey("shell");

					// create open
					RegistryKey open = newkey.CreateSubKey("open");
					open.SetValue("", "Open with " + docTypeName);

					// create open command
					RegistryKey command = open.CreateSubKey("command");
					command.SetValue("", sCommandLine);
				}
				RegistryKey icon = key.CreateSubKey("DefaultIcon");
				// A negative number writes the bare executable path; otherwise "path,3" selects
				// icon index 3.
				if ( iconNumber < 0 )
					icon.SetValue("",Application.ExecutablePath);
				else
					icon.SetValue("",Application.ExecutablePath + "," + iconNumber.ToString() );
			}
		}
	}

}
