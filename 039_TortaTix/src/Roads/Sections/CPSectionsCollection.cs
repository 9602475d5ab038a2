/*
 * Holds the CPSections of one vertical alignment and keeps each member pointing at that alignment.
 * Setting VAlignment pushes it to every member, and the copy constructor rebinds each copied
 * member to the chosen alignment. Serialization writes a count followed by each member, and
 * reading expects the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SysaNix;
using TortaTix.Roads.VerticalAlignment;

namespace TortaTix.Roads.Sections
{
   public class CPSectionsCollection : List<CPSections>
   {
      private CPVAlignment vAlignment;
      
      /// <summary>
      /// The setter rewrites every member's VAlignment, so they all read stakes from the same
      /// alignment.
      /// </summary>
      public CPVAlignment VAlignment { get { return vAlignment; } set { vAlignment = value; 
                                                                        foreach( CPSections sections in this)
                                                                           sections.VAlignment = vAlignment;} }
      
      /// <summary>
      /// Construtor
      /// </summary>
      private CPSectionsCollection()
      {
         
      }

      /// <summary>
      /// Construtor
      /// </summary>
      /// <param name="vAlignment"></param>
      public CPSectionsCollection(CPVAlignment vAlignment)
      {
          if (vAlignment == null)
              throw new Exception("Invalid parameter");
         this.vAlignment = vAlignment;
      }

      /// <summary>
      /// Construtor de cópia
      /// </summary>
      /// <param name="sectionscollection"></param>
      /// <param name="vAlignment"></param>
      public CPSectionsCollection(CPSectionsCollection sectionscollection, CPVAlignment vAlignment = null)
      {

         // Without a vAlignment argument, the copy keeps the source collection's alignment.
         if (vAlignment != null)
            this.vAlignment = vAlignment;
         else
            this.vAlignment = sectionscollection.VAlignment;
         
         foreach (CPSections section in sectionscollection)
         {
            CPSections newSection = new CPSections(section);
            // Rebinding is needed because the CPSections copy constructor keeps the source's
            // alignment.
            newSection.VAlignment = this.vAlignment;
            this.Add(newSection);
         }
      }

      /// <summary>
      /// Retorna uma seção a partir do guid de identificação
      /// </summary>
      /// <param name="guid"></param>
      /// <returns></returns>
      public CPSections Get(Guid guid)
      {
         // Returns null when no guid matches, and the first match when guids repeat.
         return this.Where(p => p.Guid == guid).FirstOrDefault();
      }

      public void SerializeIn(BinaryReader binStream)
      {
         // Read members are appended, so existing entries are kept. Each member is built with the
         // current VAlignment before reading.
         int c = binStream.ReadInt32();
         for (int i = 0; i < c; i++)
         {
            CPSections sec = new CPSections(VAlignment, "", "");
            sec.SerializeIn(binStream);
            this.Add(sec);
         }
      }

      public void SerializeOut(BinaryWriter binStream)
      {
         binStream.Write(Count);
         foreach (CPSections sec in this)
         {
            sec.SerializeOut(binStream);
         }
      }
   }
}
