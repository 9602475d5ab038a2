/*
 * Cursor shapes for IEditTool.SetLocateCursor; NotValid sits apart at 10, after 0 to 2.
 */
namespace Bentley.Civil.CadSystem
    {
    public enum CursorId : int
        {
        CrossHair           = 0,
        Arrow               = 1,
        Help                = 2,
        NotValid            = 10 ,
        }
    }
