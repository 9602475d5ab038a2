// Stand-in for the host program: marks the AddIn subclass the host creates, its task id and its keyin table.
using System;

namespace Bentley.MicroStation
{
    [AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class AddInAttribute : Attribute
    {
        /// <summary>The task id the add-in is known by.</summary>
        public string MdlTaskID { get; set; }

        /// <summary>The embedded resource that holds the add-in's keyin table.</summary>
        public string KeyinTree { get; set; }

        public string Password { get; set; }
    }
}
