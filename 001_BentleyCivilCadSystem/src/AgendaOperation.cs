/*
 * Edit operation applied to an object agenda, passed to NotifyListeners and IObjectAgendaEvents
 * callbacks; NotSpecified is zero, the default value.
 */
using System;

namespace Bentley.Civil.CadSystem
    {
    public enum AgendaOperation
        {
        NotSpecified        = 0,
        Translate           = 1,
        Scale               = 2,
        Rotate              = 3,
        Mirror              = 4,
        Array               = 5,
        Stretch             = 6,
        Delete              = 7,
        Clipboard           = 8,
        DragDrop            = 9,
        ChangeAttrib        = 10
        }
    }
