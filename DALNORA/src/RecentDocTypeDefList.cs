#region Using directives

using System;
using AllaRia.Core;

#endregion

namespace DALNORA
{
	[Serializable]
	public class RecentDocTypeDefList : DocTypeDefinitionList
	{
        /// <summary>
        /// Zero or negative values read back as 6, while the field keeps the value that was set.
        /// </summary>
        private int _maxRecentFiles = 6;
        public int MaxRecentFiles
        {
            get 
            {
                if (_maxRecentFiles > 0) return _maxRecentFiles; else return 6;  
            }
            set { _maxRecentFiles = value; }
        }

        /// <summary>
        /// Zero or negative values read back as 32, in the same way.
        /// </summary>
        private int _maxPathNameLen = 32;

        public int MaxPathNameLength
        {
            get 
            {
                if (_maxPathNameLen > 0) return _maxPathNameLen; else return 32;  
            }
            set { _maxPathNameLen = value; }
        }

        // Add Recent files list handling
        public override string OnOpen(string filename, bool suppressDialog)
        {
            string fName = base.OnOpen(filename, suppressDialog);

            // If we did not actually open it then quit here.
            if (fName == null) return null;

            // Add to recent files

            // IF has not already been opened then add it to the recent files queue.
            if (fName != null) 
            {
                // Scanning an array copy keeps the check independent of the live queue.
                string[] recentFiles = Program.AppSettings.RecentFiles.ToArray();

                // Is this file already opened.
                bool isAlreadyOpened = false;
                foreach (string dbFilename in recentFiles)
                {
                    if (dbFilename == fName)
                    {
                        isAlreadyOpened = true;
                        break;
                    }
                }

                // A file already listed keeps its old place in the queue. Oldest entries are
                // dropped until the count fits, so with 6 a seventh file removes the first.
                if (!isAlreadyOpened) Program.AppSettings.RecentFiles.Enqueue(fName);
                while (Program.AppSettings.RecentFiles.Count > MaxRecentFiles)
                {
                    Program.AppSettings.RecentFiles.Dequeue();
                }
            }

            return fName;
        }

    }
}
