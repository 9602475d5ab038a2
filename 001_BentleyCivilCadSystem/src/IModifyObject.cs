/*
 * Operation handed to IObjectAgenda.ModifyAgenda, applied to objects by ObjectKey.
 */
using Bentley.Civil.BCSystem;
using Bentley.Civil.Objects;

namespace Bentley.Civil.CadSystem
    {
    public interface IModifyObject
        {
        void DoOperationForModify( ObjectKey key );
        bool WantMakeCopy{ get; }
        }
    }
