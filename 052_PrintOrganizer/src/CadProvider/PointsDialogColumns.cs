using Bentley.MicroStation;
using Bentley.MicroStation.Print;


namespace PrintOrganizer.CadProvider
{
  //
  // Struct to refer to the indices of columns in points 
  // dialogs' listview
  //
  internal struct PointsDialogColumns
  {
    /// <summary>
    /// Column positions in the points list, zero-based and in X, Y, Z order.
    /// </summary>
    public const int X = 0;
    public const int Y = 1;
    public const int Z = 2;
  }
}
