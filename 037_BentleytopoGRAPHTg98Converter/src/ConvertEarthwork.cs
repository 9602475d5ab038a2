/*
 * Finds the horizontal-alignment files in a folder and pairs each one with the section files whose
 * stored horizontal file name matches the alignment's first stakeout. Each alignment file is
 * converted through ConvertHAlignment, and the resulting earthwork document is passed with its
 * first vertical alignment and the section file to ConvertSections.ConvertFile. Only pairs where
 * both conversions succeed add the alignment conversion to the returned list. A missing folder or
 * a folder with no files yields null.
 */
using SysaNix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document;
using System.Collections.Generic;
using System.IO;

namespace Bentley.topoGRAPH.Tg98Converter
{
    /// <summary>
    /// Class for converting Legacy topoGRAPH Earthwork file into Workvion supported file.
    /// </summary>
    public class ConvertEarthwork : LegacyConverter<FieldBookInfo>

    {

        /// <summary>
        /// Convert all compatible files in a folder.
        /// </summary>
        /// <param name="path">Folder path.</param>
        /// <returns>A list of convertion information for all converted file.</returns>
        public List<ConvertionResult<CoordinateInfo>> ConvertFolder(string path)
        {
            var convertions = new List<ConvertionResult<CoordinateInfo>>();
            var converterEarthwork = new ConvertHAlignment();
            var converterSections = new ConvertSections(); ;


            var dir = new DirectoryInfo(path);
            if (!dir.Exists)
                return null;
            var files = dir.GetFiles();
            var earthworkFiles = new List<FileInfo>();
            if (files != null && files.Length > 0)
            {
                foreach (var file in files)
                {
                    // Files are kept by extension alone, compared case-insensitively, and their
                    // names are later passed on without the extension.
                    if (file.Extension.Equals(Common.GetExtension(Common.ConvertionType.HorizontalAlignment), System.StringComparison.OrdinalIgnoreCase))
                        earthworkFiles.Add(file);
                }

                var infos = converterSections.GetFileInfos(path);
                foreach (var info in infos)
                {

                    // The alignment files are converted again for every section entry, so 3
                    // section files and 2 alignment files mean 6 calls to ConvertEarthworkFile.
                    foreach (var file in earthworkFiles)
                    {
                        var conversion = converterEarthwork.ConvertEarthworkFile(path, Common.RemoveExtension(file.Name));
                        if (conversion.Succeed)
                        {
                            var graphdoc = (CPGraphDocEarthworks)conversion.GraphDoc;
                            // Only the first stakeout and its first vertical alignment are used;
                            // an earthwork document with none of either is skipped.
                            if (graphdoc.HAlignment.Stakeouts.Count == 0)
                                continue;
                            var stakeoutFile = graphdoc.HAlignment.Stakeouts[0];
                            if (stakeoutFile.VerticalAlignCollection.Count == 0)
                                continue;
                            var vAlignment = stakeoutFile.VerticalAlignCollection[0];
                            // The case-insensitive match between the name stored in the section
                            // file and the stakeout name links the two files, and pairs that don't
                            // match are skipped without any record.
                            if (info.HorizontalFile.Equals(stakeoutFile.Name, System.StringComparison.OrdinalIgnoreCase))
                            {

                                var conversion2 = converterSections.ConvertFile(path, info.SectionFile, graphdoc, vAlignment);
                                if (conversion2.Succeed)
                                {
                                    // The stored result is the alignment conversion, not the
                                    // section one; the section conversion only decides whether it
                                    // is kept.
                                    convertions.Add(conversion);
                                }
                            }
                        }

                    }
                }
                return convertions;
            }
            // Reached when the folder has no files at all; an empty list is returned instead when
            // files exist but none pair up.
            return null;
        }
    }
}
