// Stand-in for the Telerik reporting library: a rendered document.
using System;

namespace Telerik.Reporting.Processing
{
    public class RenderingResult
    {
        public byte[] DocumentBytes { get; internal set; }

        public string DocumentName { get; internal set; }

        public string Extension { get; internal set; }

        public string MimeType { get; internal set; }

        public bool HasErrors { get { return Errors.Length > 0; } }

        public Exception[] Errors { get; internal set; }
    }
}
