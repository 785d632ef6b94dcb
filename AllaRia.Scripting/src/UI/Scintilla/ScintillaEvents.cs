using System;

namespace AllaRia.Scripting.UI.Scintilla
{
    /// <summary>
    /// Raised for every change of the text, programmatic ones included.
    /// </summary>
    public class ModifiedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Raised by SetSavePoint and when undo or redo returns the text to the save point.
    /// </summary>
    public class SavePointReachedEventArgs : EventArgs
    {
    }
}
