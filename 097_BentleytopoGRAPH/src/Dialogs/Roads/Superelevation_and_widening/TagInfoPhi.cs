/*
 * Row that pairs the display text for an intersection point (name, type, one or two radii) with a
 * CPInfoPHISuper; each new row gets its own empty CPInfoPHISuper.
 */
using System;

using TortaTix.Roads.Super;
using CPGraphic.Document.Settings;

namespace Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening
{    
    class TagInfoPhi
    {
        public string Name { get; set; }

        public string Type { get; set; }
        public Nullable<double> Radius1 { get; set; }
        public Nullable<double> Radius2 { get; set; }

        public CPInfoPHISuper InfoPhi { get; set; }

        public TagInfoPhi()
        {
            InfoPhi = new CPInfoPHISuper();
        }       
    }
}
