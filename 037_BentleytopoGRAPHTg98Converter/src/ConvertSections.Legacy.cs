using System;
using System.ComponentModel;
using CPGraphic.Document;
using SysaNix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.VerticalAlignment;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public partial class ConvertSections
    {
        /// <summary>An empty sections document: what ReadFile gives for a file the engine can't read.</summary>
        private static readonly unsafe CTgSecoesDoc* emptySections = CreateEmptySections();

        private static unsafe CTgSecoesDoc* CreateEmptySections()
        {
            CTgSecoesDoc* doc = (CTgSecoesDoc*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(CTgSecoesDoc));
            *doc = new CTgSecoesDoc();
            return doc;
        }

        /// <summary>
        /// Reads the legacy sections file "path/name.sec". A file the engine can't read gives an empty
        /// document, naming no horizontal or vertical file.
        /// </summary>
        public unsafe CTgSecoesDoc* ReadFile(string path, string name)
        {
            CTgSecoesDoc* doc = (CTgSecoesDoc*)Module1.LoadDocument(path, name, Common.ConvertionType.Sections);
            return doc != null ? doc : emptySections;
        }

        /// <summary>
        /// Converts the legacy sections file "path/name.sec" into the sections of a vertical alignment
        /// of the document. Succeed is false when the engine can't read the file.
        /// </summary>
        public unsafe ConvertionResult<CoordinateInfo> ConvertFile(string path, string name, CPGraphDocRoad graphDoc, CPVAlignment vAlignment)
        {
            result = Common.CreateResult<CoordinateInfo>(name, Common.ConvertionType.Sections);
            result.GraphDoc = graphDoc;
            if (graphDoc == null || vAlignment == null)
                return result;
            legacySections = (CTgSecoesDoc*)Module1.LoadDocument(path, name, Common.ConvertionType.Sections);
            if (legacySections == null)
                return result;
            try
            {
                currentHalignment = graphDoc.HAlignment;
                currentValignment = vAlignment;
                notation = graphDoc.Settings.RoadSettings.StakingNotation;
                interval = vAlignment.Stakeout != null ? vAlignment.Stakeout.StakeoutInterval : 20;
                currentSection = new CPSections(vAlignment, name);
                ConvertLegacySections();
                vAlignment.Sections = currentSection;
                result.Succeed = true;
            }
            finally
            {
                Module1.FreeDocument(legacySections);
                legacySections = null;
            }
            return result;
        }

        /// <summary>
        /// Gives the stake the profiles the legacy section at its progressive holds: one profile per
        /// point group, typed by the group's drawing code.
        /// </summary>
        private unsafe void FillSectionProfile(CPStake stake)
        {
            CObArray* legacySectionList = legacySections->Secoes;
            if (legacySectionList == null || stake.Progressive == null)
                return;
            for (int i = 0; i < legacySectionList->GetSize(); i++)
            {
                CTgSecao* legacySection = (CTgSecao*)legacySectionList->GetItemXY(i);
                if (Math.Abs(legacySection->Estaca - stake.Progressive.Value) > 0.001)
                    continue;
                if (stake.ProfileCollection == null)
                    stake.ProfileCollection = new CPSectionProfileCollection();
                for (int g = 0; g < legacySection->NumGrupos; g++)
                {
                    CTgPontoSecaoArray* group = legacySection->Grupos[g];
                    ProfileType type = GetProfileType(group->GetCodeDisegno());
                    CPSectionProfileInfo info = type == ProfileType.Measurement
                        ? GetProfileInfoMeasurement(group)
                        : new CPSectionProfileInfo(type, GetProfileName(type));
                    currentSection.AddInfo(info);
                    CPSectionProfile profile = new CPSectionProfile(type);
                    profile.Points = new BindingList<CPSectionProfilePoint>();
                    for (int p = 0; p < group->GetSize(); p++)
                        profile.Points.Add(ConvertSectionPoint(group->SelectAt(p)));
                    stake.ProfileCollection.Profiles.Add(profile);
                }
                return;
            }
        }

        private unsafe CPVegetalLayerRange ConvertVegetalLayerRange(CTgCamadaVegetal* legacyLayer)
        {
            CPVegetalLayerRange range = new CPVegetalLayerRange(notation, interval);
            range.Progressive = CPStakeFormatter.Parse(new string(legacyLayer->EstacaInicial), notation, interval);
            range.Height = Common.GetValueNullable(legacyLayer->Espessura);
            return range;
        }
    }
}
