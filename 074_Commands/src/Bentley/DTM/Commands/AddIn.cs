using System;

using Bentley.MicroStation.Templates.Support;
using Bentley.MicroStation;


namespace Bentley.DTM.Commands
{
  /// <summary>
  /// DTM command addin
  /// </summary>
  [Bentley.MicroStation.AddIn(MdlTaskID = "DTMCOMMANDSA", KeyinTree = "Bentley.DTM.Commands.commands.xml")]
  public class AddIn : Bentley.MicroStation.AddIn
  {
    /// <summary>
    /// Set by the constructor; GetInstance returns null until the host has created the add-in.
    /// </summary>
    private static AddIn s_app = null;
    IntPtr m_mdlDesc;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="mdlDescIn"></param>
    private AddIn(IntPtr mdlDescIn) : base(mdlDescIn)
    {
      m_mdlDesc = mdlDescIn;
      s_app = this;
      // Module1 is initialised when the add-in is constructed, before Run is called.
      Module1.init();
    }

    /// <summary>
    /// Addin Run method
    /// </summary>
    /// <param name="commandLine"></param>
    /// <returns></returns>
    protected override int Run(string[] commandLine)
    {
      unsafe
      {
        // Allow other MDL applications to load.
        
        Module1.mdlSystem_setMdlAppClass(null,1);
        
      }
      return 0;
    }

    /// <summary>
    /// Addin OnUnloading method
    /// </summary>
    /// <param name="eventArgs"></param>
    protected override void OnUnloading(MicroStation.AddIn.UnloadingEventArgs eventArgs)
    {
    }

    /// <summary>
    /// Return the addin instance
    /// </summary>
    /// <returns></returns>
    public static AddIn GetInstance()
    {
      return s_app;
    }

    /// <summary>
    /// Starts the stream trace command.
    /// </summary>
    /// <param name="unparsed">The unparsed parameters.</param>
    public static void StreamTrace(string unparsed)
    {
      // The unparsed text is not used. Each command passes its own fixed code to Module1 as it
      // stands.
      Module1.startStreamTraceCommand(0x01010000, 0);
    }

    public static void PointAnalysis(string unparsed)
      {
      Module1.startPointAnalysisCommand(0x01030000, 0);
      }


    public static void WaterShed(string unparsed)
      {
      Module1.startWaterShedCommand(0x01040000, 0);
      }

    public static void AnnotateContours(string unparsed)
      {
      Module1.startAnnotateContoursCommand(0x01050000, 0);
      }

    public static void AnnotateSpots(string unparsed)
      {
      Module1.startAnnotateSpotsCommand(0x01060000, 0);
      }

    public static void Test(string unparsed)
      {
      }
    }
}
