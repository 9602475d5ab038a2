using System;
using Teigha.Runtime;
using Teigha.Geometry;


namespace Teigha.DatabaseServices
{
  /// <summary>
  /// InsertingBlock Event Delegate
  /// </summary>
  public delegate void BlockInsertionPointsEventHandler(object sender, BlockInsertionPointsEventArgs e);
}
