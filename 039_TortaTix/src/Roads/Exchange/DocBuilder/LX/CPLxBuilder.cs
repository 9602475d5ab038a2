/*
 * Writes the alignment data as a LandXML file at FileInfo.FilePath. Build first writes a stub file
 * holding only a LandXML element, loads it into XmlDoc, then adds Application, Project, Units and
 * Alignments under its root in that order and writes the document back to the same path. XmlDoc
 * and RootElement are shared state set by CreateFile and BuildRoot, so every other Build step must
 * run after those two. The horizontal and vertical curve lists are turned into CoordGeom and
 * Profile elements by checking each curve's runtime type.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using TortaTix.General;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Point;
using TortaTix.Roads.Exchange.LandXML;
using TortaTix.Roads.VerticalAlignment;

namespace TortaTix.Roads.Exchange.DocBuilder.LX
{
    public class CPLxBuilder : CPDocBuilder
    {
        #region Constructors
        /// <summary>
        /// Only stores the three inputs; the file is not touched until Build runs.
        /// </summary>
        public CPLxBuilder(CPLxFileInformation fileInfo, CPLxUnitsConfig unitsConfig, CPLxAlignments alignments)
        {
            FileInfo = fileInfo;
            UnitsConfig = unitsConfig;
            Alignments = alignments;
        }
        #endregion //Constructors

        #region Property

        public CPLxAlignments Alignments { get; set; }
        public CPLxFileInformation FileInfo { get; set; }
        /// <summary>
        /// Null until BuildRoot runs; every Build step after it appends to this element.
        /// </summary>
        protected XmlElement RootElement { get; set; }
        public CPLxUnitsConfig UnitsConfig { get; set; }
        /// <summary>
        /// Null until CreateFile loads the stub file.
        /// </summary>
        protected XmlDocument XmlDoc { get; set; }

        #endregion //Property

        #region Methods

        /// <summary>
        /// The order is required: CreateFile makes XmlDoc, BuildRoot takes RootElement from it, and
        /// the steps in between add child elements in the order they appear in the file.
        /// </summary>
        public override void Build()
        {
            CreateFile();
            BuildRoot();
            BuildApplication();
            BuildProject();
            BuildUnits();
            BuildAlignments();
            SaveFile();
        }

        /// <summary>
        /// Passes the current local time and fixed values to CPLxConfigurator to set up the root
        /// element.
        /// </summary>
        protected void BuildRoot()
        {
            RootElement = XmlDoc.DocumentElement;
            CPLxConfigurator.ConfigLandXML(RootElement, DateTime.Now, "1.0", false, "english", null);
        }

        protected void BuildApplication()
        {
            // Pega as propriedades
            var props = FileInfo;

            XmlElement author = XmlDoc.CreateElement("Author");
            XmlElement application = XmlDoc.CreateElement("Application");

            CPLxConfigurator.ConfigApplication(application, props.AppName, props.AppVersion, props.Manufacturer, props.ManufacturerURL);
            CPLxConfigurator.ConfigAuthor(author, props.CreatedBy, props.CreatedByEmail, props.Company);

            // Author is nested inside Application, not placed directly under the root.
            application.AppendChild(author);
            RootElement.AppendChild(application);
        }

        protected void BuildProject()
        {
            // Pega as propriedades
            var props = FileInfo;

            XmlElement project = XmlDoc.CreateElement("Project");

            CPLxConfigurator.ConfigProject(project, props.ProjectName, props.ProjectDesc);

            RootElement.AppendChild(project);
        }

        /// <summary>
        /// The child element is always named Metric; CPLxConfigurator fills it from UnitsConfig.
        /// </summary>
        protected void BuildUnits()
        {
            XmlElement units = XmlDoc.CreateElement("Units");
            XmlElement metric = XmlDoc.CreateElement("Metric");

            CPLxConfigurator.ConfigMetricOrImperial(metric, UnitsConfig);

            units.AppendChild(metric);
            RootElement.AppendChild(units);
        }

        /// <summary>
        /// Adds an empty AlignmentToolKitTemplates element under the root; RootElement must already
        /// be set.
        /// </summary>
        protected void BuildAlignmentToolKitTemplates()
        {
            XmlElement toolkit = XmlDoc.CreateElement("AlignmentToolKitTemplates");

            RootElement.AppendChild(toolkit);
        }

        /// <summary>
        /// Writes one Alignment inside Alignments. Alignments and its Horizontal, Vertical and
        /// SectionProfile members are read without null checks.
        /// </summary>
        protected void BuildAlignments()
        {
            XmlElement alignments = XmlDoc.CreateElement("Alignments");
            XmlElement alignment = XmlDoc.CreateElement("Alignment");

            CPLxConfigurator.ConfigAlignments(alignments, "", CPLxSpiralType.Clothoid);
            CPLxConfigurator.ConfigAlignment(alignment, "", 0, 0);
            alignments.AppendChild(alignment);

            // Each child element is added only when its source list is non-empty, so an empty
            // alignment gives an empty Alignment element.
            if (Alignments.Horizontal.Curves.Count > 0)
            {
                var coordGeom = BuildHorizontalAlignment();
                alignment.AppendChild(coordGeom);
            }

            if (Alignments.Vertical.LeftOrSingleCurves.Count > 0)
            {
                var profile = BuildVerticalAlignment();
                alignment.AppendChild(profile);
            }

            if (Alignments.SectionProfile.Points.Count > 0)
            {
                XmlElement csections = BuildSectionAlignment();
                alignment.AppendChild(csections);
            }

            RootElement.AppendChild(alignments);
        }

        /// <summary>
        /// Maps each horizontal curve by runtime type: tangent to Line with Start and End, circular
        /// to Curve with Start, Center and End from its arc, and spiral to Spiral with Start, PI
        /// and End elements. Elements follow the order of the curve list.
        /// </summary>
        protected XmlElement BuildHorizontalAlignment()
        {
            XmlElement tag = null;
            XmlElement starttag, centertag, endtag, pitag;

            XmlElement coordGeom = XmlDoc.CreateElement("CoordGeom");

            CPCurveHTangent curveTangent = null;
            CPCurveHSpiral curveSpiral = null;
            CPCurveHCircular curveCircular = null;
            
            var curves = Alignments.Horizontal.Curves;
            foreach (CPCurveH curve in curves)
            {
                if (curve is CPCurveHTangent)
                {
                    curveTangent = (CPCurveHTangent)curve;

                    tag = XmlDoc.CreateElement("Line");

                    starttag = XmlDoc.CreateElement("Start");
                    endtag = XmlDoc.CreateElement("End");

                    CPLxConfigurator.SetPoint2D(starttag, curveTangent.Line.StartPoint, " ");
                    CPLxConfigurator.SetPoint2D(endtag, curveTangent.Line.EndPoint, " ");

                    tag.AppendChild(starttag);
                    tag.AppendChild(endtag);
                }
                else if (curve is CPCurveHCircular)
                {
                    curveCircular = (CPCurveHCircular)curve;

                    tag = XmlDoc.CreateElement("Curve");

                    starttag = XmlDoc.CreateElement("Start");
                    centertag = XmlDoc.CreateElement("Center");
                    endtag = XmlDoc.CreateElement("End");

                    CPLxConfigurator.SetPoint2D(starttag, curveCircular.StartPoint, " ");
                    CPLxConfigurator.SetPoint2D(centertag, curveCircular.Arc.Center, " ");
                    CPLxConfigurator.SetPoint2D(endtag, curveCircular.EndPoint, " ");

                    tag.AppendChild(starttag);
                    tag.AppendChild(centertag);
                    tag.AppendChild(endtag);
                }
                else if (curve is CPCurveHSpiral)
                {
                    curveSpiral = (CPCurveHSpiral)curve;

                    tag = XmlDoc.CreateElement("Spiral");

                    starttag = XmlDoc.CreateElement("Start");
                    pitag = XmlDoc.CreateElement("PI");
                    endtag = XmlDoc.CreateElement("End");

                    tag.AppendChild(starttag);
                    tag.AppendChild(pitag);
                    tag.AppendChild(endtag);
                }

                // A curve of any other type leaves tag null and is skipped.
                if (tag != null)
                {
                    coordGeom.AppendChild(tag);

                    // The reset stops the previous curve's element from being appended again when
                    // the next curve matches no branch.
                    tag = null;
                }
            }

            return coordGeom;
        }

        /// <summary>
        /// Builds Profile/ProfAlign from LeftOrSingleCurves only, in list order.
        /// </summary>
        protected XmlElement BuildVerticalAlignment()
        {
            XmlElement tag = null;
            XmlElement vertStarttag, vertEndtag;

            XmlElement profile = XmlDoc.CreateElement("Profile");
            XmlElement profAlign = XmlDoc.CreateElement("ProfAlign");

            CPCurveVGradient curveGradient = null;
            CPCurveVCircular curveCircular = null;
            CPCurveVParabola curveParabola = null;
            var curves = Alignments.Vertical.LeftOrSingleCurves;
            foreach (CPCurveV curve in curves)
            {
                if (curve is CPCurveVGradient)
                {
                    curveGradient = (CPCurveVGradient) curve;

                    vertStarttag = XmlDoc.CreateElement("PVI");
                    vertEndtag = XmlDoc.CreateElement("PVI");

                    // Station goes into X and elevation into Y so SetPoint2D can write the pair.
                    CPPoint2D vertStart = new CPPoint2D(curveGradient.StartStation, curveGradient.StartElevation);
                    CPPoint2D vertEnd = new CPPoint2D(curveGradient.EndStation, curveGradient.EndElevation);

                    CPLxConfigurator.SetPoint2D (vertStarttag, vertStart, " ");
                    CPLxConfigurator.SetPoint2D (vertEndtag, vertEnd, " ");

                    // A gradient emits two PVI elements straight into profAlign, so the PVI at a
                    // shared station between two gradients appears twice.
                    profAlign.AppendChild(vertStarttag);
                    profAlign.AppendChild(vertEndtag);
                }
                else if (curve is CPCurveVCircular)
                {
                    curveCircular = (CPCurveVCircular)curve;

                    tag = XmlDoc.CreateElement("CircCurve");
                    // A circular vertical curve is written with its horizontal length and radius;
                    // a parabola only with its horizontal length.
                    CPLxConfigurator.ConfigCircCurve(tag, curveCircular.HorizontalLength, curveCircular.Radius);
                }
                else if (curve is CPCurveVParabola)
                {
                    curveParabola = (CPCurveVParabola)curve;

                    tag = XmlDoc.CreateElement("ParaCurve");
                    CPLxConfigurator.ConfigParaCurve(tag, curveParabola.HorizontalLength);
                }

                if (tag != null)
                {
                    profAlign.AppendChild(tag);
                    tag = null;
                }
            }
            profile.AppendChild(profAlign);

            return profile;
        }

        /// <summary>
        /// Returns an empty CrossSects element; no section points are written into it.
        /// </summary>
        protected XmlElement BuildSectionAlignment()
        {
            XmlElement csections = XmlDoc.CreateElement("CrossSects");

            return csections;
        }

        protected void CreateFile()
        {
            // Closing the writer closes the open element, so the file holds just an empty LandXML
            // root that XmlDocument can load.
            XmlTextWriter objFile = new XmlTextWriter(FileInfo.FilePath, Encoding.UTF8);
            objFile.WriteStartElement("LandXML");
            objFile.Close();

            XmlDoc = new XmlDocument();
            // Loading gives XmlDoc a DocumentElement, which BuildRoot needs.
            XmlDoc.Load(FileInfo.FilePath);
        }

        protected void SaveFile()
        {
            var path = FileInfo.FilePath;
            // Overwrites the stub file at the same path with the whole document.
            using (XmlTextWriter objFile = new XmlTextWriter(path, Encoding.UTF8))
            {
                XmlDoc.Save(objFile);
            }
        }
        #endregion ////Methods
    }
}
