using System;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.MicroStation.Print;

namespace PrintOrganizer.CadProvider
{
  //
  // Enum types to refer to the points coordinate components
  //
  internal enum CoordinateComponent
  {
    X,
    Y,
    Z
  }

  //
  // Enum types to refer to the enter polyogons dialogs
  //
  internal enum DialogType
  {
    /// <summary>
    /// Chooses whether the points dialog enters a fence or a volume.
    /// </summary>
    Fence,
    Volume
  }
}
