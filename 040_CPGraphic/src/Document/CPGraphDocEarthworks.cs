/*
 * Builds an earthworks document: a road document holding one stakeout with one default vertical
 * alignment, which it shows in the document tree with fewer levels than a road. The constructor
 * adds that stakeout and alignment after the base setup. The tree override then reads them back
 * through index 0.
 */
using System;
using System.Xml;

using CPGraphic.Attribute;
using CPGraphic.Layer;
using CPGraphic.Style;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.CurveV;
using CPGraphic.GraphObject.Sections;

using SysaNix;

using TortaTix;
using TortaTix.Roads.Sections;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections.Volumes;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Surveying.Coordinates;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.Leveling;

using CPGraphic.Document.Settings;


namespace CPGraphic.Document
{
    /// <summary>       
    /// This class represents a vial graphic document.
    /// </summary>
    public class CPGraphDocEarthworks : CPGraphDocRoad
    {
        /// <summary>
        /// Initializes a new GraphDocumentRoad with a new projectDocument
        /// </summary>
        public CPGraphDocEarthworks(CPProjectDoc projectDoc, CPSettings opt, string name, string description = "DefaultStakeOut", string author = "")
            : base(projectDoc, GraphDocType.Earthworks, opt, name, description, author)
        {
            HAlignment.Stakeouts.Add(new CPStakeout(HAlignment, name, description));
            // The vertical alignment goes to the stakeout at index 0, which is the one just added
            // only when the collection started empty.
            HAlignment.Stakeouts[0].VerticalAlignCollection.Add(new CPVAlignment(HAlignment.Stakeouts[0], "DefaultVerticalAlignment",
                                                                                 "Default Vertical Alignment description"));
            HAlignment.Parent = this;
        }
        /// <summary>
        /// Construye el árbol
        /// </summary>
        protected override void CompleteTreeStructure(XmlElement rootNode)
        {
            XmlDocument xmlDoc = rootNode.OwnerDocument;

            // Only the first stakeout is read, and indexing needs at least one stakeout, which the
            // constructor supplies.
            CPStakeout stakeout = HAlignment.Stakeouts[0];

            // With no vertical alignment, or with null Sections, this override adds no child nodes
            // to the root.
            if (stakeout.VerticalAlignCollection.Count > 0)
            {
                CPVAlignment vAlignment = stakeout.VerticalAlignCollection[0];
                if (vAlignment.Sections != null)
                {
                    // The Section node goes straight under the root, unlike the road tree, where
                    // it sits below Stakeout and Vertical nodes.
                    XmlElement nodoSection = XmlCreateNode(xmlDoc, "Section", DocInfoType.Sections, vAlignment.Sections.Guid, vAlignment.Sections.Name, vAlignment.Sections.Description,
                                                           vAlignment.Sections.Author, vAlignment.Sections.Date, "unknown");
                    rootNode.AppendChild(nodoSection);

                    foreach (CPVolumes volumes in vAlignment.Sections.Volumes)
                    {
                        XmlElement nodoVolumen = XmlCreateNode(xmlDoc, "Volumes", DocInfoType.Volumes, volumes.Guid, volumes.Name, volumes.Description,
                                                               volumes.Author, volumes.Date, "unknown");
                        nodoSection.AppendChild(nodoVolumen);
                    }
                }
            }
        }
    }
}
