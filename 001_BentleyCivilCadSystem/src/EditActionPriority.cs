/*
 * Priority passed to the IEditActionArray factories and read from IEditAction.Priority; values are
 * spaced integers, so a cast like (EditActionPriority)600 falls between CommonManipulation and
 * UserCommon.
 */
namespace Bentley.Civil.CadSystem
    {
        public enum EditActionPriority
        {
            Highest         = 1000,
            UserCommon      = 700,
            CommonManipulation = 500,
            ElementSpecific = 400,
            UserSelection   = 350,
            Selection       = 300,
            UserClipboard   = 250,
            Clipboard       = 200,
            UserDelete      = 150,
            Delete          = 100,
            UserProperties  = 50,
            Properties      = 0,
            Lowest          = -1000,
        }                
    }
