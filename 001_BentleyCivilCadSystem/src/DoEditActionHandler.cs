/*
 * Parameterless callback handed to IEditActionArray.CreateEditAction as an action's doEditAction.
 */
namespace Bentley.Civil.CadSystem
    {
    public delegate void DoEditActionHandler();
    }
