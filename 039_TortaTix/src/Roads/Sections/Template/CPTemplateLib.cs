/*
 * Holds a roadway template library: flat lists of template parts (elements, embankments,
 * pavements, platforms, medians, points), the templates that combine them, and one shoulder data
 * object. Both constructors call Initialize, so every list exists before Find or SerializeIn uses
 * it. SerializeOut writes the shoulder data, then each list as a count followed by its items, with
 * templates last. SerializeIn reads them back in that same order. After loading, each template's
 * objects and each platform's pavement are swapped, by matching Guid, for the instances held in
 * the library lists, so a part used by several templates becomes one shared object.
 */
#region Using directives

using SysaNix;
using TortaTix.Point;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;

#endregion

namespace TortaTix.Roads.Sections.Template
{
    /// <summary>
    /// Roadway template library 
    /// </summary>
    public class CPTemplateLib : CPNameable
    {
        #region Properties

        /// <summary>
        /// Gets or sets the list of <see cref="CPTemplate"/>
        /// </summary>
        public List<CPTemplate> Templates { get; set; }

        /// <summary>
        /// Gets or sets the list of <see cref="CPPlatform"/>
        /// </summary>
        public List<CPPlatform> Platforms { get; set; }

        /// <summary>
        /// Gets or sets the list of <see cref="CPEmbankment"/>
        /// </summary>
        public List<CPEmbankment> Embankments { get; set; }

        /// <summary>
        /// Gets or sets the list of <see cref="CPTemplatePoint"/>
        /// </summary>
        public List<CPTemplatePoint> Points { get; set; }

        /// <summary>
        /// Gets or sets the list of <see cref="CPTemplateElement"/>
        /// </summary>
        public List<CPTemplateElement> Elements { get; set; }

        /// <summary>
        /// Gets or sets the list of <see cref="CPMedian"/>
        /// </summary>
        public List<CPMedian> Medians { get; set; }

        /// <summary>
        /// Gets or sets the list of <see cref="CPPavement"/>
        /// </summary>
        public List<CPPavement> Pavements { get; set; }

        /// <summary>
        /// Gets or sets the shoulder data see <see cref="CPShoulderData"/>
        /// </summary>
        public CPShoulderData ShoulderData { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTemplateLib"/> class
        /// </summary>
        /// <param name="name">The name of the library</param>
        /// <param name="description">The library's description</param>
        public CPTemplateLib(string name, string description)
            : base(ObjectType.Undefined, "", "", 1)
        {
            // The base call passes empty strings, so name and description are set here after it.
            // Initialize comes last and creates the empty lists and a new shoulder data object.
            this.Name = name;
            this.Description = description;
            this.Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPTemplateLib"/> class
        /// </summary>
        /// <param name="description">The library's description</param>
        public CPTemplateLib(string description)
            : base(ObjectType.Undefined, "", "", 1)
        {
            this.Description = description;
            // Without a name argument the library gets this fixed default name.
            this.Name = "TG3D.tpl";
            this.Initialize();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the <see cref="CPTemplateLib"/>
        /// </summary>
        private void Initialize()
        {
            // Every collection starts empty rather than null. SerializeIn appends to these lists
            // and Find loops over Templates, so both depend on this having run.
            this.Templates = new List<CPTemplate>();
            this.Platforms = new List<CPPlatform>();
            this.Embankments = new List<CPEmbankment>();
            this.Points = new List<CPTemplatePoint>();
            this.Elements = new List<CPTemplateElement>();
            this.Pavements = new List<CPPavement>();
            this.Medians = new List<CPMedian>();
            this.ShoulderData = new CPShoulderData();
        }

        /// <summary>
        /// Finds the specified template
        /// </summary>
        /// <param name="name">The name of the template to find</param>
        /// <returns>The found <see cref="CPTemplate"/> otherwise null if the roadway template does
        /// not exist</returns>
        public CPTemplate Find(string name)
        {
            // This is a linear search in list order; if names repeat, the first template whose
            // name matches wins.
            foreach (CPTemplate template in this.Templates)
            {
                // Both sides are upper-cased before comparing, so "Main road" finds a template
                // named "MAIN ROAD". A null name, or a template with a null Name, throws
                // NullReferenceException.
                if (name.ToUpper().CompareTo(template.Name.ToUpper()) == 0) { return template; }
            }
            // Reached on an empty list or when no name matches.
            return null;
        }

        /// <summary>
        /// Restores the current instance from the specified <see cref="BinaryReader"/>
        /// </summary>
        /// <param name="binStream">The <see cref="BinaryReader"/></param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // The base reads its own fields first, including Version, which decides whether a
            // format byte follows.
            base.SerializeIn(binStream);

            // Data written with a Version below 100 carries no format byte and is read as format
            // 1. SerializeOut writes Version 100 and byte 2, so both old and current data enter
            // the block below, which reads the same fields for both.
            byte v = 1;
            if (this.Version >= 100) { v = binStream.ReadByte(); }

            if (v >= 1)
            {
                // A fresh shoulder data object replaces the one from the constructor. The lists,
                // by contrast, are not cleared, so loaded items are added after any already
                // present.
                this.ShoulderData = new CPShoulderData();
                this.ShoulderData.SerializeIn(binStream);

                // elements
                int count = binStream.ReadInt32();
                // Each section is a 32-bit count followed by that many items. The order elements,
                // embankments, pavements, platforms, medians, points, templates must match
                // SerializeOut exactly, or every later read is misaligned.
                for (int i = 0; i < count; i++)
                {
                    CPTemplateElement item = new CPTemplateElement();
                    item.SerializeIn(binStream);
                    this.Elements.Add(item);
                }

                // embankments
                count = binStream.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    CPEmbankment item = new CPEmbankment();
                    item.SerializeIn(binStream);
                    this.Embankments.Add(item);
                }

                // pavements
                count = binStream.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    CPPavement item = new CPPavement();
                    item.SerializeIn(binStream);
                    this.Pavements.Add(item);
                }

                // platforms
                count = binStream.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    CPPlatform item = new CPPlatform();
                    item.SerializeIn(binStream);
                    this.Platforms.Add(item);
                }

                // medians
                count = binStream.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    CPMedian item = new CPMedian();
                    item.SerializeIn(binStream);
                    this.Medians.Add(item);
                }

                // points
                count = binStream.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    CPTemplatePoint item = new CPTemplatePoint();
                    item.SerializeIn(binStream);
                    this.Points.Add(item);
                }

                // templates
                count = binStream.ReadInt32();
                // Templates are read last so that all part lists are already filled when their
                // objects are resolved below.
                for (int i = 0; i < count; i++)
                {
                    CPTemplate item = new CPTemplate();
                    item.SerializeIn(binStream);
                    this.Templates.Add(item);

                    // An index loop is used because slot j is overwritten in place. Each object
                    // read with the template is replaced by the library item of the same type
                    // whose Guid matches; if none matches, the object read from the stream stays.
                    // Types without a case here, such as Generic or Template, are left untouched.
                    for (int j = 0; j < item.Objects.Count; j++)
                    {
                        CPTemplateObject obj = item.Objects[j];
                        switch (obj.TemplateObjectType)
                        {
                            case TemplateObject.Element:
                                foreach (CPTemplateElement e in this.Elements)
                                {
                                    if (e.Guid.CompareTo(obj.Guid) == 0)
                                    {
                                        item.Objects[j] = e;
                                        // Stops at the first match, so with duplicate Guids the
                                        // earliest item in the list is used.
                                        break;
                                    }
                                }
                                break;
                            case TemplateObject.Embankment:
                                foreach (CPEmbankment m in this.Embankments)
                                {
                                    if (m.Guid.CompareTo(obj.Guid) == 0)
                                    {
                                        item.Objects[j] = m;
                                        break;
                                    }
                                }
                                break;
                            case TemplateObject.Pavement:
                                foreach (CPPavement p in this.Pavements)
                                {
                                    if (p.Guid.CompareTo(obj.Guid) == 0)
                                    {
                                        item.Objects[j] = p;
                                        break;
                                    }
                                }
                                break;
                            case TemplateObject.Platform:
                                foreach (CPPlatform p in this.Platforms)
                                {
                                    if (p.Guid.CompareTo(obj.Guid) == 0)
                                    {
                                        item.Objects[j] = p;
                                        break;
                                    }
                                }
                                break;
                            case TemplateObject.Point:
                                foreach (CPTemplatePoint p in this.Points)
                                {
                                    if (p.Guid.CompareTo(obj.Guid) == 0)
                                    {
                                        item.Objects[j] = p;
                                        break;
                                    }
                                }
                                break;
                            case TemplateObject.Median:
                                foreach (CPMedian m in this.Medians)
                                {
                                    if (m.Guid.CompareTo(obj.Guid) == 0)
                                    {
                                        item.Objects[j] = m;
                                        break;
                                    }
                                }
                                break;
                        }
                    }
                }

                // resolve pavement references
                foreach (CPPlatform plat in this.Platforms)
                {
                    // A platform's pavement is read as its own object. It is swapped for the
                    // library pavement with the same Guid; a platform without a pavement keeps
                    // null, and an unmatched one keeps the copy it was read with.
                    if (plat.Pavement != null)
                    {
                        foreach (CPPavement pav in this.Pavements)
                        {
                            if (pav.Guid.CompareTo(plat.Pavement.Guid) == 0)
                            {
                                plat.Pavement = pav;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the current instance to the specified <see cref="BinaryWriter"/>
        /// </summary>
        /// <param name="binStream">The <see cref="BinaryWriter"/></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // Version is set to 100 before the base writes it, which tells SerializeIn to expect
            // the format byte written next.
            this.Version = 100;
            base.SerializeOut(binStream);
            // This writes format byte 2; the reader accepts any value of 1 or above here.
            binStream.Write((byte)2);

            // Written first, matching SerializeIn, which reads the shoulder data before any list.
            this.ShoulderData.SerializeOut(binStream);

            // elements
            binStream.Write(this.Elements.Count);
            // Each list is written as its count and then its items in list order; this sequence is
            // the one SerializeIn reads back.
            for (int i = 0; i < this.Elements.Count; i++) { this.Elements[i].SerializeOut(binStream); }

            // embankments
            binStream.Write(this.Embankments.Count);
            for (int i = 0; i < this.Embankments.Count; i++) { this.Embankments[i].SerializeOut(binStream); }

            // pavements
            binStream.Write(this.Pavements.Count);
            for (int i = 0; i < this.Pavements.Count; i++) { this.Pavements[i].SerializeOut(binStream); }

            // platforms
            binStream.Write(this.Platforms.Count);
            for (int i = 0; i < this.Platforms.Count; i++) { this.Platforms[i].SerializeOut(binStream); }

            // medians
            binStream.Write(this.Medians.Count);
            for (int i = 0; i < this.Medians.Count; i++) { this.Medians[i].SerializeOut(binStream); }

            // points
            binStream.Write(this.Points.Count);
            for (int i = 0; i < this.Points.Count; i++) { this.Points[i].SerializeOut(binStream); }

            // templates
            binStream.Write(this.Templates.Count);
            // Templates are written with their full objects. On reading, those objects are matched
            // by Guid against the lists written above, so a template part missing from those lists
            // comes back as its own separate copy.
            for (int i = 0; i < this.Templates.Count; i++) { this.Templates[i].SerializeOut(binStream); }
        }

        #endregion

    } // end of class
} // end of namespace
