/*
 * Abstract button base for thumbnail-preview controls: subclasses receive a print definition in
 * Initialize, build its display list, and release it in Uninitialize, while OnPreviewComplete
 * stays null until a caller assigns a completion callback.
 */
using System;
using System.Windows.Forms;
using Bentley.Geometry;
using Bentley.MicroStation.Print;

namespace PrintOrganizer
{
    // Disposable button control for rendering thumbnail previews
    internal abstract class IThumbnailPreviewControl : System.Windows.Forms.Button, IDisposable
    {
        public PreviewCompleteDelegate OnPreviewComplete = null;

        public abstract void Initialize(IPrintDefinition printDefinition);
        public abstract void Uninitialize();
        public abstract void BuildDisplayList(bool ignoreTimeout);

        public abstract bool ShowEntirePaperInPreview { get; set; }
        public abstract bool ShowAccuratePreviewRotation { get; set; }
    }
}
