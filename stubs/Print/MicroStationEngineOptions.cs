// Stand-in for the print API: the options a worker engine's host process must run with.
using System;

namespace Bentley.Print
{
    [Serializable]
    public class MicroStationEngineOptions : ICloneable
    {
        public MicroStationEngineOptions()
        {
            DmsConnectionID = -1;
            MaxTasks = 100;
        }

        public int MaxTasks { get; set; }
        public int DmsConnectionID { get; set; }
        public string SharePointServerName { get; set; }
        public bool HonorWorkspaces { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsRequiredPwWorkspaceAssigned { get; set; }
        public string ProjectWorkspace { get; set; }
        public string UserWorkspace { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
