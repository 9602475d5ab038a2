/*
 * Converts a folder of legacy road files into road documents in three passes over one folder
 * listing. Horizontal alignment files are converted first, and each conversion adds one result to
 * the returned list. Vertical alignment files are then converted into every road document that
 * converted successfully. Finally, section files are matched by name to each document's first
 * stakeout and its vertical alignments. The section pass reads the vertical alignment collections
 * of the same documents the vertical pass worked on, so the passes must run in this order.
 */
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document;
using System;
using System.Collections.Generic;
using System.IO;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public class ConvertRoad : LegacyConverter<FieldBookInfo>
    {
        public ConvertRoad()
        {
        }

        /// <summary>
        /// Converts all files in a folder.
        /// </summary>
        public List<ConvertionResult<CoordinateInfo>> ConvertFolder(string path)
        {
            List<ConvertionResult<CoordinateInfo>> ret = new List<ConvertionResult<CoordinateInfo>>();

            DirectoryInfo dir = new DirectoryInfo(path);
            // A missing folder or a folder with no files returns null rather than an empty list; a
            // folder that has files but no horizontal alignment files returns an empty list.
            if (!dir.Exists)
                return null;

            FileInfo[] fileInf = dir.GetFiles();
            if (fileInf == null || fileInf.Length == 0)
                return null;

            string hAlign = string.Empty;
            string vAlign = string.Empty;
            int config = 0;

            ConvertHAlignment conv = new ConvertHAlignment();
            ConvertVAlignment convVert = new ConvertVAlignment();
            ConvertSections convSec = new ConvertSections();

            for(int i = 0; i < fileInf.Length; i++)
            {
                // Extensions are compared case-insensitively. Each horizontal file is passed as
                // folder plus name without extension, and its result is kept even if the
                // conversion failed.
                if(fileInf[i].Extension.Equals(Common.GetExtension(Common.ConvertionType.HorizontalAlignment),StringComparison.OrdinalIgnoreCase))
                {
                    ret.Add(conv.ConvertFile(path, Common.RemoveExtension(fileInf[i].Name)));
                }
            }

            for (int j = 0; j < fileInf.Length; j++)
            {
                if (fileInf[j].Extension.Equals(Common.GetExtension(Common.ConvertionType.VerticalAlignment), StringComparison.OrdinalIgnoreCase))
                {
                    // Each vertical file is converted against every succeeded road document, not
                    // only a document with a matching name; failed results are skipped.
                    for (int i = 0; i < ret.Count; i++)
                    {
                        if(ret[i].Succeed)
                        {
                            // The cast assumes that a succeeded result holds a CPGraphDocRoad; any
                            // other document type throws InvalidCastException.
                            convVert.ConvertFile(path, Common.RemoveExtension(fileInf[j].Name), (CPGraphDocRoad)ret[i].GraphDoc);
                        }
                    }
                }
            }

            // Section file descriptions are read once for the folder and reused for every
            // document.
            List<ConvertSections.SectionFileInfo> syfFilesInfo = convSec.GetFileInfos(path);

            for(int i = 0; i < ret.Count; i++)
            {
                if(ret[i].Succeed)
                {
                    CPGraphDocRoad doc = (CPGraphDocRoad)ret[i].GraphDoc;
                    // Only the first stakeout is consulted, so a document without stakeouts gets
                    // no sections.
                    if (doc.HAlignment.Stakeouts.Count == 0)
                        continue;
                    CPVAlignmentCollection valignCol = doc.HAlignment.Stakeouts[0].VerticalAlignCollection;
                    string halignName = doc.HAlignment.Stakeouts[0].Name;
                    if (valignCol != null && valignCol.Count != 0)
                    {
                        for (int j = 0; j < valignCol.Count; j++)
                        {
                            string valignFile = valignCol[j].Name;
                            foreach (ConvertSections.SectionFileInfo s in syfFilesInfo)
                            {
                                // Matching is case-insensitive. A section file is converted
                                // against the vertical alignment whose horizontal and vertical
                                // names it holds.
                                if (s.HorizontalFile.Equals(halignName, StringComparison.OrdinalIgnoreCase) && s.VerticalFile.Equals(valignFile, StringComparison.OrdinalIgnoreCase))
                                {
                                    // A section file is converted once per matching pair, so one
                                    // file can be applied several times if several documents or
                                    // alignments share its names.
                                    convSec.ConvertFile(path, s.SectionFile, doc, valignCol[j]);
                                }
                            }
                        }
                    }
                 }
            }

            return ret;
        }
    }

    public class RoadInfo:CoordinateInfo
    {
        public RoadInfo()
        {
        }
    }
}
