using System;
using Teigha.Runtime;
using Teigha.Geometry;


namespace Teigha.DatabaseServices
{
	/// <summary>
	/// WblockingBlock Event Delegate
	/// </summary>
	/// <param name="sender">The source of the event</param>
	/// <param name="e">The event data</param>
	public delegate void BeginWblockBlockEventHandler(object sender, BeginWblockBlockEventArgs e);
}
