using System;

namespace AllaRia.Scripting.External
{
  /// <summary>
  /// Interface for classes that can record script events raised by implemented IScriptExecutionContexts;
  /// </summary>
  public interface IScriptEventRecorder
  {
    /// <summary>
    /// The event is taken as a plain object, so any event type raised by a context can be recorded.
    /// </summary>
    void Record(Object scriptEvent);
  }
}
