/*
 * Supplies the tree image for a raster element node and releases the wrapped element when
 * disposed; the image is always the "Raster" named image.
 */
using System;

namespace Bentley.DesignExplorer.ElementExplorer
{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    using Bentley.Internal.MicroStation.Elements;
    using Bentley.UI.Controls.WinForms;
    using Bentley.DesignLinks;

    public partial class NavRaster : IGetNameHandler, IDisplayImageHandler, IDisposable
    {
        protected Element m_element;
 
        public NavRaster(Element elementIn)
        {
            m_element = elementIn;
        }

        public virtual int  GetImageIndex (NavigatorNode nodeIn, ImageType imageTypeIn)
        {
            // The node's image type and the wrapped element are not consulted, so every image type
            // gets the same index.
            return DesignExplorer.Get().GetImageIndexFromName (nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "Raster");
        }

        /// <summary>
        /// IDisposable Methods
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Disposes the element if it is disposable and clears the reference; the finalizer
            // path does nothing.
            if (disposing)
            {
                // call Dispose() on Disposable contained objects - set to null;
                if (m_element is IDisposable)
                    ((IDisposable) m_element).Dispose();
                m_element = null;
            }
            else
            {
                // not expecting to do anything in finalize - GC only
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    }
