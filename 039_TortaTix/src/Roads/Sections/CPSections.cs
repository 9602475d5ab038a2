using System;
using System.Collections.Generic;
using System.Linq;
using SysaNix;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections.Template;
using TortaTix.Roads.VerticalAlignment;
using System.IO;
using System.ComponentModel;
using TortaTix.BasicObjects;
using TortaTix.Roads.Sections.Volumes;
using TortaTix.General;
using TortaTix.Roads.Super;

namespace TortaTix.Roads.Sections
{
   /// <summary>
   /// Holds one road's cross-section data for a vertical alignment: profile infos, earthwork
   /// volumes, topsoil and interference ranges, plus paper-to-world conversion values used when
   /// drawing.
   /// </summary>
   public class CPSections : CPNameable
   {
      /// <summary>
      /// Pairs a station's progressive with the plan line its design section spans, so crossing
      /// sections can be reported by progressive.
      /// </summary>
      public struct sectionLine
      {
         public double progressive;
         public CPLine line;
      };
       #region Propriedades
       /// <summary>
      /// Estaqueamento no qual a transição se encontra
      /// </summary>
      public CPStakeout Stakeout { get { return VAlignment.Stakeout; } }

       /// <summary>
      /// Alinhamento no qual a transição se encontra
      /// </summary>
      public CPVAlignment VAlignment { set; get; }

       /// <summary>
      /// Coleção de perfil das seções
      /// </summary>
      public CPSectionProfileInfoCollection InfoCollection { set; get; }

       /// <summary>
      /// Autor das seções
      /// </summary>
      public String Author { get; set; }

       /// <summary>
      /// Data ce última modificação
      /// </summary>
      public DateTime Date { get; set; }

       /// <summary>
      /// Lista de cubagens
      /// </summary>
      public List<CPVolumes> Volumes { set; get; }

       /// <summary>
      /// Camada vegetal
      /// </summary>
      public BindingList<CPVegetalLayerRange> VegetalLayer { set; get; }

       /// <summary>
      /// Interferências
      /// </summary>
      public BindingList<CPInterferencesRange> Interferences { set; get; }

       /// <summary>
      /// Esses Atributos Auxliar na conversão do Papel para o Mundo , São inseridos  dentro
      /// até ter uma forma pratica de Passar o Objeto TableClass, Apoiar Eles
      /// </summary>
       public double ReferenceZ { set; get; }
       /// <summary>
       /// The reference and scale values below start at identity (scale 1, reference 0) and are
       /// only changed by SetConversionProperties.
       /// </summary>
       public double ReferenceX { set; get; }
       public double ScaleFactorX { set; get; }
       public double ScaleFactorZ { set; get; }
       public double DistortionFactor { set; get; }
       public double PaperToWorldZ { set; get; }
       public double PaperToWorldX { set; get; }

       /// <summary>
      /// Estaca corrente
      /// </summary>
       public CPStake CurrentStake { set; get; }

       /// <summary>
      /// Indica se os pontos são exibidos
      /// </summary>
       public bool ShowPoints { set; get; }

       /// <summary>
      /// Cubagem selecionada
      /// </summary>
       public CPVolumes SelectedVolumes { set; get; }
       #endregion Propriedades
       #region Construtores
      /// <summary>
      /// Construtor
      /// </summary>
      /// <param name="vAlignment">Alinhamento Vertical no qual a transição está contida</param>
      public CPSections(CPVAlignment vAlignment)
         : base("", "")
      {
         // Every collection is created here so callers and SerializeIn can add to them without
         // null checks.
         VAlignment = vAlignment;
         InfoCollection = new CPSectionProfileInfoCollection();
         Date = DateTime.Today;
         Author = "";
         Volumes = new List<CPVolumes>();
         VegetalLayer = new BindingList<CPVegetalLayerRange>();
         Interferences = new BindingList<CPInterferencesRange>();

         ReferenceZ = 0;
        ReferenceX = 0;
        ScaleFactorX = 1;
        ScaleFactorZ = 1;
        DistortionFactor = 1;
        // PaperToWorld starts at positive infinity until SetConversionProperties assigns a real
        // scale.
        PaperToWorldZ = Double.PositiveInfinity;
        PaperToWorldX = Double.PositiveInfinity;
        CurrentStake = null;
        ShowPoints = false;
        SelectedVolumes = null;

      }

       /// <summary>
      /// Construtor
      /// <param name="vAlignment">Alinhamento Vertical no qual a transição está contida</param>
      /// <param name="name">Nome</param>
      /// <param name="description">Descrição</param>
      /// </summary>
      public CPSections(CPVAlignment vAlignment, String name, String description = "")
         : base(name, description)
      {
         VAlignment = vAlignment;
         InfoCollection = new CPSectionProfileInfoCollection();
         Date = DateTime.Today;
         Author = "";
         Volumes = new List<CPVolumes>();
         VegetalLayer = new BindingList<CPVegetalLayerRange>();
         Interferences = new BindingList<CPInterferencesRange>();

         ReferenceZ = 0;
         ReferenceX = 0;
         ScaleFactorX = 1;
         ScaleFactorZ = 1;
         DistortionFactor = 1;
         PaperToWorldZ = Double.PositiveInfinity;
         PaperToWorldX = Double.PositiveInfinity;
         CurrentStake = null;
         ShowPoints = false;
         SelectedVolumes = null;

      }

       /// <summary>
      /// Construtor
      /// </summary>
      /// <param name="vAlignment">Alinhamento Vertical no qual a transição está contida</param>
      /// <param name="name">Nome</param>
      /// <param name="author">Autor</param>
      /// <param name="date">Data de criação</param>
      /// <param name="description">Descrição</param>
      public CPSections(CPVAlignment vAlignment, String name, String author, DateTime date, String description = "")
         : base(name, description)
      {
         VAlignment = vAlignment;
         InfoCollection = new CPSectionProfileInfoCollection();
         Date = date;
         Author = author;
         Volumes = new List<CPVolumes>();
         VegetalLayer = new BindingList<CPVegetalLayerRange>();
         Interferences = new BindingList<CPInterferencesRange>();

         ReferenceZ = 0;
         ReferenceX = 0;
         ScaleFactorX = 1;
         ScaleFactorZ = 1;
         DistortionFactor = 1;
         PaperToWorldZ = Double.PositiveInfinity;
         PaperToWorldX = Double.PositiveInfinity;
         CurrentStake = null;
         ShowPoints = false;
         SelectedVolumes = null;
       }

      /// <summary>
      /// Construtor de cópia
      /// </summary>
      /// <param name="sections">Objeto de cópia</param>
      public CPSections(CPSections sections)
         : base(sections)
      {
         // VAlignment is shared with the source rather than copied; the collection copy
         // constructor reassigns it afterwards.
         VAlignment = sections.VAlignment;
         InfoCollection = new CPSectionProfileInfoCollection(sections.InfoCollection);
         Author = sections.Author;
         Date = new DateTime(sections.Date.Ticks);
         // The new lists hold the same volume, topsoil and interference objects as the source, so
         // editing an item changes both copies.
         Volumes = new List<CPVolumes>(sections.Volumes);
         VegetalLayer = new BindingList<CPVegetalLayerRange>(sections.VegetalLayer);
         Interferences = new BindingList<CPInterferencesRange>(sections.Interferences);

         // Conversion values are reset to defaults and not taken from the source, while
         // SelectedVolumes is carried over.
         ReferenceZ = 0;
         ReferenceX = 0;
         ScaleFactorX = 1;
         ScaleFactorZ = 1;
         DistortionFactor = 1;
         PaperToWorldZ = Double.PositiveInfinity;
         PaperToWorldX = Double.PositiveInfinity;
         CurrentStake = null;
         ShowPoints = false;
         SelectedVolumes = sections.SelectedVolumes;

      }

       #endregion Construtores

       /// <summary>
       /// Scale factors are ratios like 1:1000. With scaleFactorX 500 and scaleFactorZ 50:
       /// PaperToWorldX 0.5, PaperToWorldZ 0.05, ScaleFactorX 2, ScaleFactorZ 20, DistortionFactor
       /// 10. A zero factor gives infinities here.
       /// </summary>
       public void SetConversionProperties(double scaleFactorX, double scaleFactorZ, double refX, double refZ)
      {
         PaperToWorldZ = scaleFactorZ / 1000;
         PaperToWorldX = scaleFactorX / 1000;
         // DistortionFactor is the vertical exaggeration, the horizontal scale over the vertical
         // one.
         DistortionFactor = scaleFactorX / scaleFactorZ;
         ScaleFactorX = 1000 / scaleFactorX;
         ScaleFactorZ = 1000 / scaleFactorZ;
         ReferenceX = refX;
         ReferenceZ = refZ;
      }
       #region Métodos_Públicos
       /// <summary>
      /// Retorna as informações sobre o perfil a partir do tipo de perfil <paramref name="type"/>
      /// </summary>
      /// <param name="type">Tipo de informação do perfil</param>
      /// <returns>Objeto Info</returns>
         public CPSectionProfileInfo GetProfileInfo(ProfileType type)
      {
         return InfoCollection.GetProfileInfo(type);
      }

       /// <summary>
      /// Retorna as informações sobre o perfil a partir do guid <paramref name="guid"/>
      /// </summary>
      /// <param name="guid">Guid das informações do perfil</param>
      /// <returns>Objeto Info</returns>
      public CPSectionProfileInfo GetProfileInfo(Guid guid)
      {
         return InfoCollection.GetProfileInfo(guid);
      }

       /// <summary>
      /// Retorna a informação do perfil genérico a partir do nome <paramref name="name"/>
      /// </summary>
      /// <param name="name">nome do perfil</param>
      /// <returns>Objeto Info</returns>
      public CPSectionProfileInfo GetGenericProfileInfo(String name)
      {
         return InfoCollection.GetGenericProfileInfo(name);
      }
      /// <summary>
      /// Retorna o perfil de medição pelo número <paramref name="number"/>
      /// </summary>
      /// <param name="number">Número do perfil</param>
      /// <returns>Perfil</returns>
      public CPSectionProfileInfo GetMeasurementProfileInfo(int number)
      {
         return InfoCollection.GetMeasurementProfileInfo(number);
      }

       /// <summary>
      /// Retorna o perfil de medição pelo nome <paramref name="name"/>
      /// </summary>
      /// <param name="name">Nome do perfil</param>
      /// <returns>Perfil</returns>
      public CPSectionProfileInfo GetMeasurementProfileInfo(String name)
      {
         return InfoCollection.GetMeasurementProfileInfo(name);
      }

      /// <summary>
      /// Retorna o perfil de medição pelo número <paramref name="category"/>
      /// </summary>
      /// <param name="category">categoria do perfil</param>
      /// <returns>Perfil</returns>
      public CPSectionProfileInfo GetGeologicalProfileInfo(GeologicalCategory category)
      {
         return InfoCollection.GetGeologicalProfileInfo(category);
      }
       /// <summary>
      /// Retorna o perfil de medição pelo nome
      /// </summary>
      /// <param name="name">Nome do perfil</param>
      /// <returns>Perfil</returns>
      public CPSectionProfileInfo GetGeologicalProfileInfo(String name)
      {
         return InfoCollection.GetGeologicalProfileInfo(name);
      }

       /// <summary>
      /// Obtém o guid de algum tipo de perfil na lista
      /// </summary>
      /// <param name="type">Tipo de perfil</param>
      /// <returns>Guid do tipo de perfil</returns>
      public Guid GetProfileGuid(ProfileType type)
      {
         return InfoCollection.GetProfileGuid(type);
      }

         /// <summary>
      /// Retorna o guid do perfil genérico a partir do nome
      /// </summary>
      /// <param name="name">Nome do perfil</param>
      /// <returns>Guid</returns>
      public Guid GetGenericProfileGuid(String name)
      {
         return InfoCollection.GetGenericProfileGuid(name);
      }
       /// <summary>
      /// Retorna o guid do perfil de medição pelo nome <paramref name="name"/>
      /// </summary>
      /// <param name="name">Nome do perfil</param>
      /// <returns>Guid</returns>
      public Guid GetMeasurementProfileGuid(String name)
      {
         return InfoCollection.GetMeasurementProfileGuid(name);
      }

       /// <summary>
      /// Retorna o guid do perfil de medição pelo número <paramref name="number"/>
      /// </summary>
      /// <param name="number">Número do perfil</param>
      /// <returns>Guid</returns>
      public Guid GetMeasurementProfileGuid(int number)
      {
         return InfoCollection.GetMeasurementProfileGuid(number);
      }
       /// <summary>
      /// Retorna o guid do perfil geológico pelo nome
      /// </summary>
      /// <param name="name">Nome do perfil</param>
      /// <returns>Guid</returns>
      public Guid GetGeologicalProfileGuid(String name)
      {
         return InfoCollection.GetGeologicalProfileGuid(name);
      }
       /// <summary>
      /// Retorna o guid do perfil geológico pelo tipo de perfil
      /// </summary>
      /// <param name="category">Tipo de perfil geológico</param>
      /// <returns>Guid</returns>
      public Guid GetGeologicalProfileGuid(GeologicalCategory category)
      {
         return InfoCollection.GetGeologicalProfileGuid(category);
      }
       /// <summary>
      /// Retorna o tipo de uma informação a partir de seu guid
      /// </summary>
      /// <param name="guid">Guid</param>
      /// <returns>Tipo do perfil</returns>
      public ProfileType GetProfileType(Guid guid)
      {
         return InfoCollection.GetProfileType(guid);
      }
         
   
      /// <summary>
      /// Adiciona informação de perfil
      /// </summary>
      /// <param name="info">Objeto Info</param>
      /// <returns>Retorna se foi possível adicioná-lo na lista</returns>
      public bool AddInfo( CPSectionProfileInfo info)
      {
         return InfoCollection.AddInfo(info);
      }
       /// <summary>
      /// Remove uma informação de perfil
      /// </summary>
      /// <param name="type">Tipo da informação</param>
      public void RemoveInfo( ProfileType type)
      {
         // Removes only the info entry; profiles already stored on the stakes under its guid stay
         // put.
         CPSectionProfileInfo info = InfoCollection.GetProfileInfo(type);
         if (info != null)
            InfoCollection.Infos.Remove(info);
      }
       /// <summary>
      /// Verifica se ela já está contida na lista
      /// </summary>
      /// <param name="type">Tipo do perfil</param>
      /// <returns>Retorna se ela já está na lista</returns>
      public bool CheckIfExists( ProfileType type)
      {
         return InfoCollection.CheckIfExists(type);
      }

      /// <summary>
      /// Retorna os nomes de todas cubagens
      /// </summary>
      /// <returns></returns>
      public List<String> ExistingVolumesNames()
      {
         List<String> names = new List<string>();
         foreach (CPVolumes vol in Volumes)
         {
            names.Add(vol.Name);
         }
         
         return names;
      }
      /// <summary>
       /// Remove informações de perfil de projeto de todas estacas
       /// </summary>
       /// <param name="info">Objeto de informação de perfil</param>
       public void RemoveProjectSections( CPSectionProfileInfo info )
       {
          // A null info means there is no project profile type, so there are no stake profiles to
          // clear.
          if (info == null)
             return;

          CPStakeCollection stakes = Stakeout.GetStakes();
          foreach (CPStake stake in stakes)
          {
             stake.RemoveProfile(info.Guid);
          }
       }

       /// <summary>
       /// Calcula o projeto das seções
       /// </summary>
       public CPTemplateObject.CodeError CalculateProject( String templateLibPath, ref String templateName)
       {
          // templateName is set only when a named template is missing from the library; otherwise
          // it stays empty.
          templateName = "";
          // A missing file yields an empty library, not null; null only comes back when reading
          // throws.
          CPTemplateLib lib = ReadTemplateLib(templateLibPath);
          if (lib == null)
             return CPTemplateObject.CodeError.LibraryNotFound;

          CPSectionProfileInfo info = InfoCollection.GetProfileInfo(ProfileType.Project);
          // Old project profiles are removed from every stake before the template sequence is
          // checked, so an early return still leaves the stakes without project sections.
          RemoveProjectSections( info );
         
          if ((VAlignment.TemplateSequence == null) || (VAlignment.TemplateSequence.Steps.Count == 0) )
             return CPTemplateObject.CodeError.NoInformedTemplate;

          // Decides which stake kinds get a section: normal, horizontal notable, insertions of
          // this stakeout, and this alignment's vertical notable, superelevation and widening
          // stakes, with the right-side kinds only on a dual carriageway, plus every subdivision.
          CPStakeTypeCollection typesCol = new CPStakeTypeCollection();
          typesCol.Add(new CPStakeType( )); //< para estacas normais
          typesCol.Add(new CPStakeType( StakeType.NotableHorizontal )); //< para estacas notáveis horizontais
          typesCol.Add(new CPStakeType(StakeType.Insertion, VAlignment.Stakeout.Guid));
          typesCol.Add(new CPStakeType(StakeType.SingleOrLeftNotableVertical, VAlignment.Guid));
          typesCol.Add(new CPStakeType(StakeType.LeftCWSuperelevation, VAlignment.Guid));
          typesCol.Add(new CPStakeType(StakeType.LeftCWWidening, VAlignment.Guid));
          if (VAlignment.Stakeout.HAlignment.DualCarriageway)
          {
              typesCol.Add(new CPStakeType(StakeType.RightNotableVertical, VAlignment.Guid));
              typesCol.Add(new CPStakeType(StakeType.RightCWSuperelevation, VAlignment.Guid));
              typesCol.Add(new CPStakeType(StakeType.RightCWWidening, VAlignment.Guid));              
          }
          foreach (CPSubdivision sub in VAlignment.Stakeout.SubDivisions)
             typesCol.Add(new CPStakeType(StakeType.Subdivision, sub.Guid));

          CPStakeCollection stakes = VAlignment.Stakeout.GetStakes( typesCol );
          // Grades missing on the stakes are filled in first, because each section below reads its
          // grade from the stake.
          VerifyGrade( stakes );
          CPTemplate t = null;
          int ind = 0;

          List<sectionLine> secLines = new List<sectionLine>();
          for (int i = 0; i < stakes.Count; i++)
          {
             CPStake s = stakes[i];

             // Stations before the first step or after the last step of the template sequence get
             // no section. The stakes must be in progressive order for the break to stop at the
             // right place.
             if (s.Progressive < VAlignment.TemplateSequence.Steps[0].Progressive)
                continue;
             if (s.Progressive > VAlignment.TemplateSequence.Steps[VAlignment.TemplateSequence.Steps.Count-1].Progressive)
                break;
             CPSectionProfile naturalProfile = s.ProfileCollection.GetProfile( ProfileType.NaturalTerrain );
             // Stations with fewer than two natural terrain points, or with any invalid point, are
             // skipped and keep no project profile.
             if ((naturalProfile == null) || (naturalProfile.Points == null) || (naturalProfile.Points.Count < 2) 
                 || (!IsValidProfile(naturalProfile)) )
                continue;

             // The first step's template is loaded at the first usable station. A step with no
             // inline template objects must name a library template; if the name is empty, it is
             // an error only for the first step.
             if (t == null)
             {
                if (VAlignment.TemplateSequence.Steps[ind].Template.Objects.Count == 0) {
                   if (VAlignment.TemplateSequence.Steps[ind].TemplateName == "")
                      return CPTemplateObject.CodeError.TemplateNotInformed;
                   t = lib.Find(VAlignment.TemplateSequence.Steps[ind].TemplateName);
                   if ( t == null)
                   {
                      templateName = VAlignment.TemplateSequence.Steps[ind].TemplateName;
                      return CPTemplateObject.CodeError.TemplateNotFound;
                   }
                }
                else
                   t = VAlignment.TemplateSequence.Steps[ind].Template;
             }
             else if ( ind < VAlignment.TemplateSequence.Steps.Count-1)
             {
                if (s.Progressive >= VAlignment.TemplateSequence.Steps[ind + 1].Progressive) {
                   ind++;
                   if (VAlignment.TemplateSequence.Steps[ind].Template.Objects.Count == 0) {
                      // For a later step with empty objects and an empty name, t stays as the
                      // previous template.
                      if (VAlignment.TemplateSequence.Steps[ind].TemplateName != "") {
                         t = lib.Find(VAlignment.TemplateSequence.Steps[ind].TemplateName);
                         if (t == null)
                         {
                            templateName = VAlignment.TemplateSequence.Steps[ind].TemplateName;
                            return CPTemplateObject.CodeError.TemplateNotFound;
                         }
                      }
                   }
                   else
                      t = VAlignment.TemplateSequence.Steps[ind].Template;
                }
             }

             if (info == null)
                continue;
             CPSectionProfileProject sectionProfile = s.GetProfile(info.Guid) as CPSectionProfileProject;
             if (sectionProfile == null)
             {
                sectionProfile = new CPSectionProfileProject(info.Guid);
                s.ProfileCollection.AddProfile(sectionProfile);
             }
             sectionProfile.Points.Clear();

             Double? gradeL = s.GetGrade(VAlignment.Guid, CarriagewaySide.Left);
             Double? gradeR = s.GetGrade(VAlignment.Guid, CarriagewaySide.Right);
             CPWidening widening = s.GetWidening(VAlignment.Guid);
             CPSuperElevation superElevation = s.GetSuperelevation(VAlignment.Guid);
             
             // The section is calculated only when the left grade is not positive infinity;
             // otherwise the station keeps an empty project profile.
             if ( gradeL != Double.PositiveInfinity)
             {
                List<Double?> grades = new List<double?>();
                grades.Add(gradeL);
                grades.Add(gradeR);

                List<CPTemplateObject> objs = new List<CPTemplateObject>();
                // The first template error ends the whole calculation, leaving any stations
                // already done as they are.
                CPTemplateObject.CodeError errorCode = t.Calculate(grades, superElevation, widening,
                                                                   s.ProfileCollection, s.CurveH.CurveSense, ref objs);
                if (errorCode != CPTemplateObject.CodeError.Success)
                   return errorCode;

                sectionProfile.GeomObjects.Clear();
                sectionProfile.References.Clear();
                sectionProfile.Points.Clear();

                if (objs != null)
                {
                   // maxP tracks the smallest distance and minP the largest, despite the names.
                   // They start at infinities so the first point replaces each one, and they stay
                   // invalid when every object is a paved platform.
                   CPPoint3D maxP = new CPPoint3D(Double.PositiveInfinity, 0);
                   CPPoint3D minP = new CPPoint3D(Double.NegativeInfinity, 0);
                   foreach (CPTemplateObject ob in objs)
                   {
                      CPPolyline polyline = new CPPolyline();

                      // A platform with pavement is drawn from its pavement project points at
                      // elevation zero, and those points are left out of the section extent.
                      if ((ob is CPPlatform) && ((ob as CPPlatform).Pavement != null))
                      {
                         CPPlatform plat =(ob as CPPlatform);
                         for (int j = 0; j < plat.Pavement.ProjectPoints.Count; ++j)
                         {
                             polyline.Points.Add(  new CPPoint3D(plat.Pavement.ProjectPoints[j].X, plat.Pavement.ProjectPoints[j].Y, 0) );
                         }
                            
                      }
                      else
                      {
                          for (int j = 0; j < ob.Points.Count; ++j)
                          {
                              CPPoint3D point3D = new CPPoint3D((double)ob.Points[j].Distance, (double)ob.Points[j].Elevation, 0);

                              polyline.Points.Add( point3D );
                              if (ob.Points[j].Distance < maxP.X)
                                  maxP = new CPPoint3D(point3D);
                              if (ob.Points[j].Distance > minP.X)
                                  minP = new CPPoint3D(point3D);
                          }
                      }
                      sectionProfile.GeomObjects.Add( polyline );
                      sectionProfile.References.Add(ob);

                   }
                   // The profile points are taken from the template after Calculate, not built
                   // from objs.
                   sectionProfile.Points = t.Points;
                   if (maxP.IsValid() && minP.IsValid())
                   {
                      sectionLine stLine = new sectionLine();
                      // The plan line runs from the station along the azimuth by the
                      // smallest-distance magnitude, and along the counter-azimuth by the largest.
                      // For distances -12 and 8 it spans 12 m one way and 8 m the other.
                      CPPoint3D startPoint = new CPPoint3D(s.Position, (double)s.Azimuth, Math.Abs(maxP.X));
                      CPPoint3D endPoint = new CPPoint3D(s.Position, (double)s.Azimuth.CounterAzimuth(), Math.Abs(minP.X));
                      stLine.line = new CPLine(startPoint, endPoint);
                      stLine.progressive = (double)s.Progressive;
                      secLines.Add(stLine);
                   }
                   
                }
             }
          }

          return CheckSectionLinesIntersection(secLines);
          
       }
             
          #endregion métodos_Públicos
       #region Métodos_Privados
       /// <summary>
       /// Filled by CheckSectionLinesIntersection with one {progressive1, progressive2} pair for
       /// each crossing found.
       /// </summary>
       public List<double[]> CrossingSections = new List<double[]>();

       /// <summary>
       /// Compares every pair of section lines once, n(n-1)/2 tests. A pair counts as crossing only
       /// when the quick intercept test, the 2D intersection with 0.001 tolerance and the
       /// on-segment checks with 0.01 tolerance on both lines all pass.
       /// </summary>
       public CPTemplateObject.CodeError CheckSectionLinesIntersection(List<sectionLine> sectionLines)
       {
          // The list is replaced on each run, so it holds only the result of the latest check.
          CrossingSections  = new List<double[]>();

          for (int i = 0; i < sectionLines.Count; i++)
          {
             for (int j = (i+1); j < sectionLines.Count; j++)
             {
                sectionLine sect1 = sectionLines[i];
                sectionLine sect2 = sectionLines[j];
                
                if (sect1.line.Intercept(sect2.line))
                {
                   var intersect = new CPPoint3D();
                   if (CPGeomUtil.Intersec2D(sect1.line.StartPoint, 
                                             sect1.line.EndPoint, 
                                             sect2.line.StartPoint, 
                                             sect2.line.EndPoint, 
                                             ref intersect,
                                             0.001,
                                             false) &&
                       CPGeomUtil.CheckPointIsOverSegment(sect1.line.StartPoint,
                                                          sect1.line.EndPoint,
                                                          intersect,
                                                          0.01) &&
                       CPGeomUtil.CheckPointIsOverSegment(sect2.line.StartPoint,
                                                          sect2.line.EndPoint,
                                                          intersect,
                                                          0.01))
                   {
                      double[] crossingSections= new double[] {sect1.progressive, sect2.progressive };
                      CrossingSections.Add(crossingSections);
                   }
                }
             }
          }

          if (CrossingSections.Count > 0)
             return CPTemplateObject.CodeError.SectionsAreCrossing;
          return CPTemplateObject.CodeError.Success;
       }

       /// <summary>
      /// Verifica os greides das seções e calcula quem estiverem faltando
      /// </summary>
       private void VerifyGrade(CPStakeCollection stakes)
       {

          foreach (CPStake stake in stakes)
          {
             CalculateGrade( stake, CarriagewaySide.Left);
             if (VAlignment.Stakeout.HAlignment.DualCarriageway)
                CalculateGrade( stake, CarriagewaySide.Right);
          }
       }

       /// <summary>
      /// Calcula o grade
      /// </summary>
       private void CalculateGrade( CPStake stake, CarriagewaySide side)
       {
          // Only missing grades are calculated; grades already stored on a stake are never
          // overwritten.
          Nullable<Double> grade = stake.GetGrade(VAlignment.Guid, side);
          if (!grade.HasValue)
          {
             grade = VAlignment.GetGradeElevationAt((double) stake.Progressive, side);
             if (grade.HasValue)
                stake.SetGrade( VAlignment.Guid, (double) grade, side);
             else
                stake.ClearGrade(VAlignment.Guid, side);
          }
       }
      
 
       /// <summary>
       /// Faz a leitura da biblioteca de projetos
       /// </summary>
       /// <param name="fullPath">caminho da biblioteca</param>
       /// <returns>Biblioteca</returns>
       private CPTemplateLib ReadTemplateLib( String fullPath )
       {
          // The library starts with an empty name and is returned empty when the file does not
          // exist.
          CPTemplateLib templateLib = new CPTemplateLib("");
          StreamReader stringReader = null;

          try
          {
             if (File.Exists(fullPath))
             {
                stringReader = new StreamReader(fullPath);
                // The binary reader reads the StreamReader's underlying stream directly, so the
                // text decoder is never used.
                BinaryReader bin = new BinaryReader(stringReader.BaseStream);
                templateLib.SerializeIn(bin);
                stringReader.Close();
             }
          }
          catch (Exception e)
          {
             if (stringReader != null)
                stringReader.Close();
             // Read errors are shown to the user and turned into a null result, which the caller
             // reports as LibraryNotFound.
             CPUserMessage.Show(e.Message, MessageType.Error);
             return null;

          }

          return templateLib;
       }

       /// <summary>
       /// Verifica se o perfil é válido
       /// </summary>
       /// <param name="profile">perfil</param>
       /// <returns>Retorna se o perfil é válido</returns>
       private bool IsValidProfile(CPSectionProfile profile)
       {
          foreach (CPSectionProfilePoint spoint in profile.Points)
          {
             if (!spoint.IsValid)
                return false;
          }
          return true;
       }
       #endregion Métodos_Privados

       /// <summary>
       /// Tells whether a progressive lies inside any interference range, ends included. Both sides
       /// are rounded with CPMath.Fix to 3 decimals first, so values that differ only past the
       /// millimetre compare as equal.
       /// </summary>
       public bool InsideInterference( double theProgressive )
       {
          bool inside = false;

          theProgressive = CPMath.Fix(theProgressive, 3);

          foreach( CPInterferencesRange range in Interferences)
          {
             double start = CPMath.Fix((double) range.StartProgressive, 3);
             double end = CPMath.Fix((double)range.EndProgressive, 3);

             if (theProgressive >= start && theProgressive <= end)
             {
                inside = true;
                break;
             }
          }
          return inside;
       }

       #region IO

       /// <summary>
       /// Field order must match SerializeOut. Files with base version 100 or higher carry an
       /// interference sub-version byte; older files are treated as sub-version 1 and have no
       /// interference list.
       /// </summary>
       public override void SerializeIn(BinaryReader binStream)
       {
          base.SerializeIn(binStream);

          byte verInterf = 1;
          if (Version >= 100)
             verInterf = binStream.ReadByte();

          if (Version >= 1)
          {
             Author = binStream.ReadString();
             Date = new DateTime(binStream.ReadInt64());
             InfoCollection.SerializeIn(binStream);
             int nVol = binStream.ReadInt32();
             for (int i = 0; i < nVol ; ++i)
             {
                // Each volume gets this object as its owner before reading, so its data resolves
                // against these sections.
                CPVolumes volume = new CPVolumes(this,"","");
                volume.SerializeIn(binStream);
                Volumes.Add(volume);
             }
             int nVegLayer = binStream.ReadInt32();
             for (int i = 0; i < nVegLayer; ++i)
             {
                CPVegetalLayerRange layer = new CPVegetalLayerRange();
                layer.SerializeIn(binStream);
                VegetalLayer.Add(layer);
             }
             // Interference ranges are present only from sub-version 2 on.
             if (verInterf >= 2)
             {
                int nInterf = binStream.ReadInt32();
                for (int i = 0; i < nInterf; ++i)
                {
                   CPInterferencesRange range = new CPInterferencesRange();
                   range.SerializeIn(binStream);
                   Interferences.Add(range);
                }
             }
          }
       }

      /// <summary>
      /// Serialização de saída
      /// </summary>
      /// <param name="binStream"></param>
       public override void SerializeOut(BinaryWriter binStream)
       {
          // Always writes base version 100 and interference sub-version 2, so every list is
          // written and SerializeIn reads them all back.
          Version = 100;
          base.SerializeOut(binStream);
          binStream.Write((byte) 2);
          binStream.Write(Author);
          binStream.Write(Date.Ticks);
          InfoCollection.SerializeOut(binStream);
          binStream.Write(Volumes.Count);
          foreach (CPVolumes volume in Volumes)
          {
             volume.SerializeOut(binStream);
          }
          binStream.Write(VegetalLayer.Count);
          foreach (CPVegetalLayerRange layer in VegetalLayer)
          {
             layer.SerializeOut(binStream);
          }
          binStream.Write(Interferences.Count);
          foreach (CPInterferencesRange range in Interferences)
          {
             range.SerializeOut(binStream);
          }

       }
       #endregion IO
   }

  

}
