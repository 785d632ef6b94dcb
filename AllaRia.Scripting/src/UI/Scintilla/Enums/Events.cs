namespace AllaRia.Scripting.UI.Scintilla.Enums
{
  /// <summary>
  /// Enumeration of notification codes (SCN_*) sent by the control
  /// </summary>
  public enum Events
  {
    /// <summary>
    /// Values follow the control's notification codes from 2000 on. No member has the value 2012.
    /// </summary>
    StyleNeeded = 2000,
    CharAdded = 2001,
    SavePointReached = 2002,
    SavePointLeft = 2003,
    ModifyAttemptRO = 2004,
    Key = 2005,
    DoubleClick = 2006,
    UpdateUI = 2007,
    Modified = 2008,
    MacroRecord = 2009,
    MarginClick = 2010,
    NeedShown = 2011,
    Painted = 2013,
    UserListSelection = 2014,
    UriDropped = 2015,
    DwellStart = 2016,
    DwellEnd = 2017,
    Zoom = 2018,
    HotspotClick = 2019,
    HotspotDoubleClick = 2020,
    CallTipClick = 2021,
    AutoCSelection = 2022
  }
}
