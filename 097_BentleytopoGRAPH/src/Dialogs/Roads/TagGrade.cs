/*
 * Row of a grade listing: name, progressive distance, optional elevation and description.
 */
using System;
using System.ComponentModel;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    class TagGrade
    {
        public string Name { get; set; }
        public double Progressive { get; set; }
        public Nullable<double> Elevation { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Browsable(false) keeps this flag out of grids that honour the attribute.
        /// </summary>
        [Browsable(false)]
        public bool IsNotableVertical { get; set; }
    }
}
