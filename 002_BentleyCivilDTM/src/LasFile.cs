/*
 * Turns per-class LAS point counts from native arrays into managed LasFeature objects, keeping
 * only the classes flagged as present.
 */
namespace Bentley.Civil.DTM
{
   /// <summary>
   /// Classified feature of a LAS file with its number of points
   /// </summary>
   public class LasFeature
   {
      private LasFeatureType m_lasFeatureType;
      private int m_numFeaturePts;

      internal LasFeature(LasFeatureType type, int numPts)
      {
         m_lasFeatureType = type;
         m_numFeaturePts = numPts;
      }

      public LasFeatureType FeatureType
      {
         get { return m_lasFeatureType; }
      }

      public int NumFeaturePts
      {
         get { return m_numFeaturePts; }
      }
   }

   /// <summary>
   /// LAS point cloud file
   /// </summary>
   public partial class LasFile
   {
      /// <summary>
      /// Both input arrays must hold this many ints, one per LasFeatureType value from 0 to 11.
      /// </summary>
      private const int LasFeatureTypeCount = 12;

      private string m_fileName;

      public LasFile(string fileName)
      {
         m_fileName = fileName;
      }

      private unsafe LasFeature[] CreateLasFeatureArray(int* lasFeatureType, int* numFeaturePts)
      {
         int count = 0;
         // The first pass counts nonzero flags so the array can be sized exactly.
         for (int type = 0; type < LasFeatureTypeCount; type++)
         {
            if (lasFeatureType[type] != 0)
               count++;
         }

         LasFeature[] features = new LasFeature[count];
         int index = 0;
         // The second pass uses the slot index as the feature type. If only slots 2 and 6 are set,
         // the result holds Ground and then Building, each with its point count.
         for (int type = 0; type < LasFeatureTypeCount; type++)
         {
            if (lasFeatureType[type] != 0)
            {
               features[index] = new LasFeature((LasFeatureType)type, numFeaturePts[type]);
               index++;
            }
         }
         return features;
      }
   }
}
