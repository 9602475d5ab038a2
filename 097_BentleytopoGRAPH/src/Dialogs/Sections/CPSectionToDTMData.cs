/*
 * Carries section data for building a DTM: points with name and description lists, a border,
 * lines, and whether to merge into an existing DTM named by DTMToMergeName. The collections have
 * private setters and are created in the constructor, so callers fill them in place and never
 * receive null.
 */
using System;
using System.Collections.Generic;
using TortaTix.Point;
using TortaTix.Roads.Sections;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public class CPSectionToDTMData
    {
        public CPPoint3DCollection Points { get; private set; }

        public List<String> Names { get; private set; }

        public List<String> Descriptions { get; private set; }

        public CPPoint3DCollection Border { get; private set; }

        public List<CPPoint3DCollection> Lines { get; private set; }

        public Boolean MergeExisting { get; set; }

        public String DTMToMergeName { get; set; }
        
        public CPSectionProfileInfo SectionProfileInfo { get; set; }

        /// <summary>
        /// SectionProfileInfo is not set here and stays null until a caller assigns it.
        /// </summary>
        public CPSectionToDTMData()
        {
            this.Points = new CPPoint3DCollection();
            this.Names = new List<String>();
            this.Descriptions = new List<String>();
            this.Border = new CPPoint3DCollection();
            this.Lines = new List<CPPoint3DCollection>();
            this.MergeExisting = false;
            this.DTMToMergeName = "";
        }
    }
}
