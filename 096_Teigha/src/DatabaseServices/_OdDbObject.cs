using System;
using Teigha.Runtime;


namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Annotative state of an object.
  /// </summary>
  public enum AnnotativeStates : int
  {
    /// <summary>
    /// The object is annotative.
    /// </summary>
    True = 0,
    /// <summary>
    /// The object is not annotative.
    /// </summary>
    False = 1,
    /// <summary>
    /// Annotative behavior does not apply to the object.
    /// </summary>
    NotApplicable = 2,
  }

  /// <summary>
  /// Reasons for which an application is loaded.
  /// </summary>
  [Flags]
  public enum ApplicationLoadReasons : int
  {
    /// <summary>
    /// Load when a proxy object is detected.
    /// </summary>
    OnProxyDetection = 1,
    /// <summary>
    /// Load on startup.
    /// </summary>
    OnAutoCADStartup = 2,
    /// <summary>
    /// Load when a command is invoked.
    /// </summary>
    OnCommandInvocation = 4,
    /// <summary>
    /// Load on request.
    /// </summary>
    OnLoadRequest = 8,
    /// <summary>
    /// Loading is disabled.
    /// </summary>
    LoadDisabled = 16,
    /// <summary>
    /// The application can be loaded transparently.
    /// </summary>
    TransparentlyLoadable = 32,
  }
}
