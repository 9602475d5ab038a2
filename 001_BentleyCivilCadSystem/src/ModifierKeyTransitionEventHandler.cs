using System;
using System.Windows.Forms;

namespace Bentley.Civil.CadSystem
{
    /// <summary>
    /// Delegate to receive notifications when a modifier key goes down or up.
    /// </summary>
    /// <param name="wentDown">True when the key went down, false when it went up.</param>
    /// <param name="key">The modifier key that changed.</param>
    public delegate bool ModifierKeyTransitionEventHandler( bool wentDown, Keys key );
}
