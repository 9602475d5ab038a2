using System;
using Teigha.Runtime;
using Teigha;


namespace Teigha.DatabaseServices
{
	/// <summary>
	/// DatabaseIO Event Delegate
	/// </summary>
	/// <param name="sender">The source of the event</param>
	/// <param name="e">The event data</param>
	public delegate void DatabaseIOEventHandler(object sender, DatabaseIOEventArgs e);
}
