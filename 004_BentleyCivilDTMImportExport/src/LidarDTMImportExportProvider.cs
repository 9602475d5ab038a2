/*
 * Lists and imports LAS point-cloud files of version 1.0 or 1.1 by point classification. A file
 * passes only if its extension is .las and its header signature and version bytes match.
 * GetDTMNames then asks the LAS reader which classes hold points and offers their names as
 * categories. ImportDTM turns the names left in UseCategories back into LasFeatureType values and
 * imports only those classes into a new DTM. Both directions use the same literal names through
 * GetString, so a name changed on one side must be changed on the other.
 */
using System;
using System.Collections.Generic;
using Bentley.Civil.DTM.Extension;
using Bentley.Civil.DTM;
using Bentley.Geometry;
using System.IO;
using System.Collections;




namespace Bentley.Civil.DTM.ImportExport
    {
    class LidarDTMImportExportProvider : DTMImportExportProvider
        {

        /// <summary>
        /// Returns its argument unchanged; both the category listing and the import mapping call
        /// it, so every name passes through the same function on both sides.
        /// </summary>
        private string GetString(string value)
            {
            return value;
            }
        public LidarDTMImportExportProvider()
            : base("Lidar11", "Lidar (1.1)", "*.las")
            {
            }


        public override bool CanImport
            {
            get
                {
                return true;
                }
            }




        public override bool IsFileSupported(string filename)
            {
            // The extension check runs first, so the file is opened only for .las names.
            if (!base.IsFileSupported(filename))
                return false;


            try
                {
                // The header is read as raw bytes, so the version bytes are checked as bytes.
                using (BinaryReader sr = new BinaryReader(File.OpenRead(filename)))
                    {


                    // ReadBytes returns fewer than 26 bytes at end of file instead of throwing,
                    // and the length check below relies on this.
                    byte[] buffer = sr.ReadBytes(26);

                    int ret = buffer.Length;

                    // A file shorter than 26 bytes is rejected. Only the "LASF" signature at
                    // the start and major version 1, minor 0 or 1 at offsets 24 and 25 are
                    // accepted.
                    if (ret == 26)
                        {
                        // The four signature bytes are widened to chars one at a time; the leading
                        // empty string makes + build a string instead of adding the char codes as
                        // numbers.
                        string str = "" + (char)buffer[0] + (char)buffer[1] + (char)buffer[2] + (char)buffer[3];
                        // Example: bytes 24 and 25 holding 1 and 1 pass as version 1.1, while 1
                        // and 2 fail.
                        if (str == "LASF" && buffer[24] == 1 && buffer[25] <= 1)
                            {
                            return true;
                            }

                        }
                    }
                }
            catch (IOException)
                {
                // continue;
                }


            // Only IOException is caught and turned into false; other exceptions from opening the
            // file reach the caller.
            return false;

            }




        public override IEnumerable<DTMImportExportDescription> GetDTMNames(string filename)
            {
            if (!IsFileSupported(filename))
                return null;
            List<string> names = new List<string>();

               LasFile file;
               LasFeature[] features;
                    // The reader is constructed outside any try, so a failure here propagates to
                    // the caller.
                    file = new LasFile(filename);

                    features = file.QueryLasFileFeatureTypes();
                    for (int i = 0; i < features.Length; i++)
                        {
                        // Classes with zero points are skipped. Example: Ground with 5000 points
                        // and Water with 0 gives the single name Ground.
                        if (features[i].NumFeaturePts > 0)
                            {
                            if (features[i].FeatureType == LasFeatureType.Created)
                                {
                                names.Add(GetString("Created"));
                                }
                            else if (features[i].FeatureType == LasFeatureType.UnClassified)
                                {
                                names.Add(GetString("UnClassified"));
                                }
                            else if (features[i].FeatureType == LasFeatureType.Ground)
                                {
                                names.Add(GetString("Ground"));
                                }
                            else if (features[i].FeatureType == LasFeatureType.LowVegetation)
                                {
                                names.Add(GetString("LowVegetation"));
                                }
                            else if (features[i].FeatureType == LasFeatureType.MediumVegetation)
                                {
                                names.Add(GetString("MediumVegetation"));
                                }
                            else if (features[i].FeatureType == LasFeatureType.HighVegetation)
                                {
                                names.Add(GetString("HighVegetation"));
                                }
                            else if (features[i].FeatureType == LasFeatureType.Building)
                                {
                                names.Add(GetString("Building"));
                                }
                            else if (features[i].FeatureType == LasFeatureType.LowPoint)
                                {
                                names.Add(GetString("LowPoint"));
                                }
                            else if (features[i].FeatureType == LasFeatureType.ModelKeyPoint)
                                {
                                names.Add(GetString("ModelKeyPoint"));
                                }
                            else if (features[i].FeatureType == LasFeatureType.Water)
                                {
                                names.Add(GetString("Water"));
                                }
                            else if (features[i].FeatureType == LasFeatureType.Overlap)
                                {
                                // The Overlap class is listed as OverlapPoints, the same spelling
                                // ImportDTM matches.
                                names.Add(GetString("OverlapPoints"));
                                }
                            else if (features[i].FeatureType == LasFeatureType.Others)
                                {
                                names.Add(GetString("Others"));
                                }
                            }
                        }

                  if (!IsFileSupported(filename))
                      return null;


            List<DTMImportExportDescription> descriptions = new List<DTMImportExportDescription>();
            // One description per file, named after the file without its extension. The same names
            // list is passed as both Categories and UseCategories, so they refer to one object
            // until UseCategories is reassigned.
            descriptions.Add(new DTMImportExportDescription(System.IO.Path.GetFileNameWithoutExtension(filename),
                                                 names, names,
                                                 filename, this));


            return descriptions;
            }

        public override DTM ImportDTM(DTMImportExportDescription description)
            {
            List<LasFeatureType> filter = new List<LasFeatureType>();
            // UseCategories must not be null here; a description made by the three-argument
            // constructor has null lists.
            foreach (string s in description.UseCategories)
                {
                if (s == GetString("Created"))
                    {
                    filter.Add(LasFeatureType.Created);
                    }
                else if (s == GetString("UnClassified"))
                    {
                    filter.Add(LasFeatureType.UnClassified);
                    }
                else if (s == GetString("Ground"))
                    {
                    filter.Add(LasFeatureType.Ground);
                    }
                else if (s == GetString("LowVegetation"))
                    {
                    filter.Add(LasFeatureType.LowVegetation);
                    }
                else if (s == GetString("MediumVegetation"))
                    {
                    filter.Add(LasFeatureType.MediumVegetation);
                    }
                else if (s == GetString("HighVegetation"))
                    {
                    filter.Add(LasFeatureType.HighVegetation);
                    }
                else if (s == GetString("Building"))
                    {
                    filter.Add(LasFeatureType.Building);
                    }
                else if (s == GetString("LowPoint"))
                    {
                    filter.Add(LasFeatureType.LowPoint);
                    }
                else if (s == GetString("ModelKeyPoint"))
                    {
                    filter.Add(LasFeatureType.ModelKeyPoint);
                    }
                else if (s == GetString("Water"))
                    {
                    filter.Add(LasFeatureType.Water);
                    }
                else if (s == GetString("OverlapPoints"))
                    {
                    filter.Add(LasFeatureType.Overlap);
                    }
                else if (s == GetString("Others"))
                    {
                    filter.Add(LasFeatureType.Others);
                    }
                }

            // Strings that match no known class are ignored; if the list is empty or nothing
            // matches, no file is read and null is returned.
            if (filter.Count > 0)
                {
                DTM dtm = new DTM();
                // The selected classes are passed as an array to the reader's import call, which
                // fills the empty DTM created above.
                LasFile file = new LasFile(description.Filename);                
                file.ImportLasFeatureToDTM(dtm, filter.ToArray());
                return dtm;
                }
            return null;

            }



        public override void ExportDTM(DTM exportedDtm, string fileName, string surfaceName, bool isMetric, FileUnits fileUnits)
            {
            // CanExport keeps the base value of false, so export is not offered and a direct call
            // throws.
            throw new Exception("The method or operation is not implemented.");

            }




        }
    }
