using System;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// Handler of a change of the objects an EC grid editor's controller supplies.
    /// </summary>
    public delegate void ObjectSpaceChangedHandler(object source, EventArgs e);
}
