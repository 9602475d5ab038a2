/*
 * Agenda notification stage passed to IObjectAgenda.NotifyListeners; values are sequential, not
 * bit flags.
 */
namespace Bentley.Civil.CadSystem
    {
    public enum AgendaEvent : int
        {
        ModifyEntries           = 0x0001,
        PreModify               = 0x0002,
        PostModify              = 0x0003,
        }
    }
