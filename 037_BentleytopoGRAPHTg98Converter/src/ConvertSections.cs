/*
 * Reads legacy section files and turns their points, profiles and vegetal layers into section
 * objects tied to a horizontal and a vertical alignment. GetFileInfos scans a folder for section
 * files and records, for each one, the horizontal and vertical file names stored inside it, which
 * callers use to pair sections with alignments. The private helpers share state through instance
 * fields rather than arguments: legacySections holds the loaded legacy document, and
 * currentSection and currentValignment hold the targets. These fields must be set before
 * ConvertLegacySections and the helpers run. Legacy profile codes are sorted into profile types by
 * numeric range and given display names.
 */
using SysaNix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;



namespace Bentley.topoGRAPH.Tg98Converter
{

    public partial class ConvertSections : LegacyConverter<CoordinateInfo>

    {
        /// <summary>
        /// Class for Section File Info - Components for create a link between Section and Horizontal files.
        /// </summary>
        public class SectionFileInfo
        {
            /// <summary>
            /// Name of Sections file.
            /// </summary>
            public string SectionFile;
            /// <summary>
            /// Name of Horizontal file.
            /// </summary>
            public string HorizontalFile;
            /// <summary>
            /// Name of the Vertical file
            /// </summary>
            public string VerticalFile;
        }
        /// <summary>
        /// Working targets shared by the helpers, so each helper acts on whichever section and
        /// alignments are current at the time it is called.
        /// </summary>
        CPHAlignment currentHalignment;
        CPVAlignment currentValignment;
        CPSections currentSection;
        StakingNotation notation;
        double interval;
        /// <summary>
        /// Native pointer to the loaded legacy sections document, read by GetProfileInfoMeasurement
        /// and ConvertLegacySections; GetFileInfos uses its own local pointer instead.
        /// </summary>
        private unsafe CTgSecoesDoc* legacySections;


        /// <summary>
        /// Get informations for create a list be related horizontal file.
        /// </summary>
        /// <param name="path">Folder path.</param>
        /// <returns>List of sections.</returns>
        public unsafe List<SectionFileInfo> GetFileInfos(string path)
        {
            var fileInfos = new List<SectionFileInfo>();
            var dir = new DirectoryInfo(path);
            // A missing folder or one with no files gives null, while a folder with files but no
            // section files gives an empty list.
            if (!dir.Exists)
                return null;
            var files = dir.GetFiles();
            if (null == files || files.Length == 0)
                return null;
            foreach (var _file in files)
            {
                if (_file.Extension.Equals(Common.GetExtension(Common.ConvertionType.Sections), StringComparison.OrdinalIgnoreCase))
                {
                    // Each section file is fully loaded only to read the names of its linked
                    // horizontal and vertical files.
                    var sections = ReadFile(path, Common.RemoveExtension(_file.Name));

                    var info = new SectionFileInfo();
                    info.SectionFile = Common.RemoveExtension(_file.Name);
                    info.HorizontalFile = new string(sections->GetHFile());
                    info.VerticalFile = new string(sections->GetVFile());
                    fileInfos.Add(info);

                }
            }
            return fileInfos;
        }
        private unsafe void ConvertVegetalLayers(CTgCamadaVegetalArray* legacyVegetalLayer)
        {
            // The list is created only when absent and ranges are appended to it, so converting
            // twice into the same section adds the entries twice.
            if (null == currentSection.VegetalLayer)
                currentSection.VegetalLayer = new BindingList<CPVegetalLayerRange>();
            for (var j = 0; j < legacyVegetalLayer->GetSize(); j++)
            {
                CPVegetalLayerRange range;
                var legacyLayer =legacyVegetalLayer->SelectAt(j);
                range = ConvertVegetalLayerRange(legacyLayer);
                currentSection.VegetalLayer.Add(range);

            }
        }


        private unsafe CPSectionProfilePoint ConvertSectionPoint(CTgPontoSecao* legacyPoint)
        {
            var p = new CPSectionProfilePoint();
            p.Code = GetTemplateCode(legacyPoint);

            p.Description = new string(legacyPoint->GetDescr());

            p.Name = new string(legacyPoint->GetName());
            p.Distance = Common.GetValue(legacyPoint->GetDist());
            p.Elevation = Common.GetValue(legacyPoint->GetCota());
            return p;
        }

        private unsafe TemplateCode GetTemplateCode(CTgPontoSecao* legacyPoint)
        {
            // Only normal section points are cast to CTgPontoSecaoProjeto; any other element type
            // gets TemplateCode.None without the cast.
            if (legacyPoint->GetType() != TgTypeElement.TgtPontoSecaoNormal)
                return TemplateCode.None;
            TemplateCode code;
            // A nonzero reference flag marks a template element, and zero marks a plain template
            // point.
            if ((((CTgPontoSecaoProjeto*)legacyPoint)->GetIsRef()) != 0)
                code = TemplateCode.Element;
            else
                code = TemplateCode.Point;

            return code;
        }
        /// <summary>
        /// For example, -2 gives Project, 0 and 10000 give Measurement, 15000 gives
        /// GeologicalLevel, 25000 gives Generic, and -5 falls through to Undefined.
        /// </summary>
        private ProfileType GetProfileType(int legacyType)
        {
            if (legacyType == -2)
                return ProfileType.Project;
            if (legacyType == -1)
                return ProfileType.NaturalTerrain;
            if (legacyType >= 0 && legacyType <= 10000)
                return ProfileType.Measurement;
            if (legacyType > 10000 && legacyType <= 19999)
                return ProfileType.GeologicalLevel;
            if (legacyType >= 20000)
                return ProfileType.Generic;
            return ProfileType.Undefined;
        }
        private string GetProfileName(ProfileType type)
        {
            switch (type)
            {
                case ProfileType.Undefined:
                    return "Undefined";

                case ProfileType.NaturalTerrain:
                    return "Terreno Natural";

                case ProfileType.Measurement:
                    return "Medição";

                case ProfileType.GeologicalLevel:
                    return "Nível Geológico";

                case ProfileType.Project:
                    return "Genérico (Projeto)";

                case ProfileType.Generic:
                    return "Genérico";

                // Values with no case get the same text as Undefined.
                default:
                    return "Undefined";
            }
        }
        private unsafe CPSectionProfileInfo GetProfileInfoMeasurement(CTgPontoSecaoArray* legacyPointGroup)
        {

            var type = ProfileType.Measurement;
            var name = string.Empty;
            var preferedValue = string.Empty;
            // Fallback info with Measurement type and an empty name, returned when no survey
            // matches or either list is empty or null.
            var temporaryInfo = new CPSectionProfileInfo(type, name, preferedValue);
            var legacySurveys = legacySections->GetMat();

            var totalsurveys = legacySurveys != null ? legacySurveys->GetSize() : 0;
            var totalpoints = legacyPointGroup != null ? legacyPointGroup->GetSize() : 0;
            CTgMedicao* legacyTopographic = null;

            // The comparison uses only the group's drawing code, never the point index, so a match
            // is found on the first outer pass if it exists and the first matching survey wins.
            for (var j = 0; j < totalpoints; j++)
            {
                for (var i = 0; i < totalsurveys; i++)
                {
                    legacyTopographic = legacySurveys->SelectAt(i);
                    if (legacyPointGroup->GetCodeDisegno() == legacyTopographic->GetNum())
                    {
                        // GetData returns a pointer, which is dereferenced to pass the value to
                        // Common.ConvertDate.
                        var date = Common.ConvertDate(*legacyTopographic->GetData());
                        name = new string(legacyTopographic->GetCao());
                        preferedValue = string.Empty;
                        return new CPSectionProfileInfo(date, Convert.ToInt32(legacyTopographic->GetNum()), name, preferedValue);
                    }
                }
            }
            return temporaryInfo;
        }
        private unsafe void ConvertLegacySections()
        {
            //Creates the Sections points
            var stakes = currentValignment.Stakeout.GetStakes();
            // One profile is filled for each stake of the current vertical alignment's stakeout,
            // in stake order.
            for (int i = 0; i < stakes.Count; i++)
            {
                FillSectionProfile(stakes[i]);
            }
            // Vegetal layers are converted once, after all stakes, into the current section.
            CTgCamadaVegetalArray* vegetalLayer = legacySections->GetMatCamVeg();
            ConvertVegetalLayers(vegetalLayer);
        }
    }
}
