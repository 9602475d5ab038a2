using System;
using Teigha.Runtime;


namespace Teigha.DatabaseServices
{
	/// <summary>
	/// WblockingObjects Event Delegate
	/// </summary>
	/// <param name="sender">The source of the event</param>
	/// <param name="e">The event data</param>
	public delegate void BeginWblockObjectsEventHandler(object sender, BeginWblockObjectsEventArgs e);
}
