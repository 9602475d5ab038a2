// Stand-in for the host program: the managed workspace a document manager assigns to a document.
namespace Bentley.Internal.MicroStation
{
    public struct MSWorkspaceInfo
    {
        public string workspaceRoot;
        public string userCfgFilePath;
        public string projectCfgPath;
        public string extraCommandLine;
        public string fullCommandLine;
        public string userInterface;
    }
}
