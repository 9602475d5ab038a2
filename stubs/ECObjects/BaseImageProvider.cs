// Stand-in for the EC object framework: the base of an image provider ([ECExtension]); it keeps the images found
// by key, and tells which moniker types and names a key stands for.
using System.Collections.Generic;
using System.Drawing;
using Bentley.EC.Persistence;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Extensibility;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;

namespace Bentley.EC.Presentation.Image
{
    public abstract class BaseImageProvider
    {
        private readonly Dictionary<ImageKey, ECImage> m_cache = new Dictionary<ImageKey, ECImage> ();

        public abstract ECImage GetImage (RepositoryConnection connection, ImageKey imageKey, IExtendedParameters extendedParameters);

        public virtual ImageKey GetKeyFromClass (RepositoryConnection connection, IECClass ecClass, Size size, IExtendedParameters extendedParameters)
        {
            return new ImageKey (ImageKey.CreateECClassImageMoniker (ecClass), size);
        }

        public abstract ECPluginIdentifier GetECPluginIdentifier (ECSession session);

        /// <summary>Class images and literal images.</summary>
        protected virtual bool IsImageMonikerTypeSupported (string monikerType)
        {
            return monikerType == ImageKey.ECClassImageMonikerType || monikerType == "ECLiteralImage";
        }

        /// <summary>The image names to look for: a class image's class name (the last part), else the name itself.</summary>
        protected virtual IList<string> GetCandidateImageNames (ImageKey imageKey)
        {
            string name = imageKey.Name ?? "";
            if (imageKey.Type == ImageKey.ECClassImageMonikerType)
                name = name.Substring (name.LastIndexOf (':') + 1);
            return new List<string> { name };
        }

        protected void ClearCache ()
        {
            m_cache.Clear ();
        }

        protected bool TryGetCachedImage (ImageKey imageKey, out ECImage image, IExtendedParameters extendedParameters)
        {
            return m_cache.TryGetValue (imageKey, out image);
        }

        protected void CacheECImage (ImageKey imageKey, ECImage image, IExtendedParameters extendedParameters)
        {
            m_cache[imageKey] = image;
        }
    }
}
