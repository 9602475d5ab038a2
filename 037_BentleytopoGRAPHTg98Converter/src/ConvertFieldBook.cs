/*
 * Scans one folder, converts each field book, traverse and radial shot file with the converter for
 * its extension, and then links traverses and radial shots to the field book whose Name equals
 * their FileOwner. The private helpers turn native field book structures into managed survey
 * objects by reading pointers through Module1 accessors. ConvertSightedPoint reads the
 * legacyFieldBook field, so that field must point to a live native field book before any sighted
 * point is converted. Defining DEBUG here keeps the Debug.WriteLine tracing in FillFieldBooks
 * compiled in.
 */
#define DEBUG

using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;

using SysaNix;
using TortaTix;
using TortaTix.General;
using TortaTix.Surveying;
using CPGraphic;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public partial class ConvertFieldBook : LegacyConverter<FieldBookInfo>
    {
        /// <summary>
        /// Native field book that sighted point conversion consults for its height type; it is cast
        /// to CTgMetaCaderneta* at the point of use.
        /// </summary>
        unsafe private CTgCaderneta* legacyFieldBook;

        /// <summary>
        /// Returns null when the folder is missing, holds no files, or holds no file with any of
        /// the three extensions. Otherwise it returns only the field book results, which can be an
        /// empty list when the folder has traverse or radial shot files but no field book.
        /// </summary>
        public List<ConvertionResult<FieldBookInfo>> ConvertFolder(String path)
        {
            FileInfo[] files;
            string extension;
            List<ConvertionResult<FieldBookInfo>> list = new List<ConvertionResult<FieldBookInfo>>();
            List<ConvertionResult<SurveyInfo<CPSurveyTraverse>>> traverses = new List<ConvertionResult<SurveyInfo<CPSurveyTraverse>>>();
            List<ConvertionResult<SurveyInfo<CPSurveyRadialShots>>> radialShots = new List<ConvertionResult<SurveyInfo<CPSurveyRadialShots>>>();
            // One converter per kind is created and reused for every file of that kind in the
            // folder.
            ConvertFieldBook fieldBookConverter = new ConvertFieldBook();
            ConvertTraverse traverseConverter = new ConvertTraverse();
            ConvertRadialShots radialShotsConverter = new ConvertRadialShots();
            int length;
            DirectoryInfo info = new DirectoryInfo(path);
            if (!info.Exists)
            {
                return null;
            }
            files = info.GetFiles();
            if ((files == null) || ((length = files.Length) == 0))
            {
                return null;
            }
            int count = 0;
            for (int index = 0; index < files.Length; index++)
            {
                extension = files[index].Extension;
                // The three extension checks are independent ifs and compare ignoring case, so
                // "A.EXT" and "a.ext" are treated alike.
                if (extension.Equals(Common.GetExtension(Common.ConvertionType.FieldBook), StringComparison.OrdinalIgnoreCase))
                {
                    count++;
                    list.Add(fieldBookConverter.ConvertFile(path, Common.RemoveExtension(files[index].Name)));
                }
                if (extension.Equals(Common.GetExtension(Common.ConvertionType.Traverses), StringComparison.OrdinalIgnoreCase))
                {
                    count++;
                    traverses.Add(traverseConverter.ConvertFile(path, Common.RemoveExtension(files[index].Name)));
                }
                if (extension.Equals(Common.GetExtension(Common.ConvertionType.RadialShots), StringComparison.OrdinalIgnoreCase))
                {
                    count++;
                    radialShots.Add(radialShotsConverter.ConvertFile(path, Common.RemoveExtension(files[index].Name)));
                }
            }
            if (count == 0)
            {
                return null;
            }
            // Linking runs only after every file is converted, so the order in which GetFiles
            // lists them does not matter.
            FillFieldBooks(list, traverses, radialShots);
            return list;
        }

        unsafe private CPSurveySessionCollection ConvertSessions(CObArray* legacySessions)
        {
            CPSurveySession item;
            int sessionCount;
            CPSurveySessionCollection sessions = new CPSurveySessionCollection();
            // The element count is read as a 32-bit int at byte offset 8 of the native array, then
            // each item is fetched by index.
            sessionCount = *((int*)((byte*)legacySessions + 8));
            for (int index = 0; index < sessionCount; index++)
            {
                CTgSecaoLeitura* legacySession = (CTgSecaoLeitura*) Module1.GetArrayItem(legacySessions, index);
                // The legacy index is passed through, but null results are skipped, so positions
                // in the returned collection can differ from legacy positions.
                item = this.ConvertSession(legacySession, index);
                if (null != item)
                {
                    sessions.Add(item);
                }
            }
            return sessions;
        }

        unsafe private CPSurveySightedPointTS ConvertSightedPoint(CTgPontoVisado* legacyPoint)
        {
            double? signalHeight;
            CPSurveySightedPointTS sightedPoint = new CPSurveySightedPointTS();
            sightedPoint.Name = new string(Module1.GetCharBuffer(Module1.GetElementName((CTgElemento*)legacyPoint)));
            sightedPoint.Description = new string(Module1.GetCharBuffer(Module1.GetElementDescription((CTgElemento*)legacyPoint)));
            sightedPoint.DirectHorizontalAngle = new CPAngle(Common.GetValue(Module1.GetMetaAngleValue(Module1.GetDirectHorizontalAngle(legacyPoint))));
            sightedPoint.DirectVerticalAngle = new CPAngle(Common.GetValue(Module1.GetMetaAngleValue(Module1.GetDirectVerticalAngle(legacyPoint))));
            sightedPoint.ReverseHorizontalAngle = new CPAngle(Common.GetValue(Module1.GetMetaAngleValue(Module1.GetReverseHorizontalAngle(legacyPoint))));
            sightedPoint.ReverseVerticalAngle = new CPAngle(Common.GetValue(Module1.GetMetaAngleValue(Module1.GetReverseVerticalAngle(legacyPoint))));
            double? slopeDistance = new double?(Common.GetValue(Module1.GetSlopeDistance(legacyPoint, -1)));
            sightedPoint.SlopeDistance = slopeDistance;
            // Every converted point is marked clockwise, whatever the legacy data holds.
            sightedPoint.TypeOfReading = ReadingType.Clockwise;
            sightedPoint.TypeOfSight = this.ConvertSightType(Module1.GetSightType(legacyPoint));
            double? horizontalDistance = new double?(Common.GetValue(Module1.GetHorizontalDistance(legacyPoint, -1, 0)));
            sightedPoint.HorizontalDistance = horizontalDistance;
            CTgMetaCaderneta* legacyFieldBook = (CTgMetaCaderneta*) this.legacyFieldBook;
            // Signal height is set only when GetHeightType gives 0 or 2; otherwise it stays null.
            if ((Module1.GetHeightType(legacyFieldBook) == 0) || (Module1.GetHeightType(legacyFieldBook) == 2))
            {
                // The raw value is scaled by 0.001, so a stored 1500 becomes 1.5.
                signalHeight = new double?(System.Convert.ToDouble(Module1.GetSignalHeight((CTgPontoVisTot*)legacyPoint) * 0.001));
                sightedPoint.SignalHeight = signalHeight;
            }
            return sightedPoint;
        }

        /// <summary>
        /// Maps -1 and any code outside 0 to 5 to Unknown. Codes 2, 3 and 5 all become Auxiliary,
        /// so the original code cannot be recovered from the result.
        /// </summary>
        private SightType ConvertSightType(int legacyType)
        {
            if (legacyType == -1)
            {
                return SightType.Unknown;
            }
            switch (legacyType)
            {
                case 0:
                    return SightType.ForeSight;

                case 1:
                    return SightType.Intersection;

                case 2:
                    return SightType.Auxiliary;

                case 3:
                    return SightType.Auxiliary;

                case 4:
                    return SightType.RadialShot;

                case 5:
                    return SightType.Auxiliary;
            }
            return SightType.Unknown;
        }

        /// <summary>
        /// Each field book gets fresh Traverses and RadialShots lists. An item is added to every
        /// field book whose Name equals its FileOwner exactly and case-sensitively, and its
        /// FieldBook ends up as the last such match. Items with no matching field book are left
        /// untouched and do not appear in the returned list.
        /// </summary>
        private void FillFieldBooks(List<ConvertionResult<FieldBookInfo>> fieldBooks, List<ConvertionResult<SurveyInfo<CPSurveyTraverse>>> traverses, List<ConvertionResult<SurveyInfo<CPSurveyRadialShots>>> radialShots)
        {
            for (int index = 0; index < fieldBooks.Count; index++)
            {
                // The cast throws InvalidCastException if a result's GraphDoc is not a
                // CPGraphDocSurveyFieldBook.
                CPGraphDocSurveyFieldBook fieldBook = (CPGraphDocSurveyFieldBook) fieldBooks[index].GraphDoc;
                fieldBooks[index].AditionalInfo.Traverses = new List<CPSurveyTraverse>();
                fieldBooks[index].AditionalInfo.RadialShots = new List<CPSurveyRadialShots>();
                for (int traverseIndex = 0; traverseIndex < traverses.Count; traverseIndex++)
                {
                    // This trace is emitted only because DEBUG is defined at the top of this file.
                    Debug.WriteLine(fieldBook.Name + " == " + traverses[traverseIndex].AditionalInfo.FileOwner);
                    if (fieldBook.Name == traverses[traverseIndex].AditionalInfo.FileOwner)
                    {
                        traverses[traverseIndex].AditionalInfo.FieldBook = fieldBook;
                        fieldBooks[index].AditionalInfo.Traverses.Add(traverses[traverseIndex].AditionalInfo.AssociatedElement);
                    }
                }
                // The radial shots are matched in the same way as the traverses above.
                for (int radialIndex = 0; radialIndex < radialShots.Count; radialIndex++)
                {
                    Debug.WriteLine(fieldBook.Name + " == " + radialShots[radialIndex].AditionalInfo.FileOwner);
                    if (fieldBook.Name == radialShots[radialIndex].AditionalInfo.FileOwner)
                    {
                        radialShots[radialIndex].AditionalInfo.FieldBook = fieldBook;
                        fieldBooks[index].AditionalInfo.RadialShots.Add(radialShots[radialIndex].AditionalInfo.AssociatedElement);
                    }
                }
            }
        }
    }
}
