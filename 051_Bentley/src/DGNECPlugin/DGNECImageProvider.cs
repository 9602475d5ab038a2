#region UsingDirectives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Bentley.Collections;
using Bentley.EC.Persistence;
using Bentley.EC.Presentation.Image;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Standards;
using Bentley.ECSystem;
using Bentley.ECSystem.Extensibility;
using Bentley.ECSystem.Logging;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;
using Bentley.ECUISupport;
using Bentley.Exceptions;
using Bentley.Internal.MicroStation;
using Bentley.Logging;
using Bentley.MicroStation.WinForms;

using Icon = System.Drawing.Icon;
#endregion

namespace Bentley.DGNECPlugin
    {
    /// <summary>
    /// This class allows you to get an image for an ECInstance. Like all extensions, this extension is instantiated using its parameterless constructor. If you
    /// want to implement an extension to allow getting ImageObjects from a certain type of repository, then your extension should override the GetImage method.
    /// </summary>
    [ECExtension]
    public class DGNECImageProvider : BaseImageProvider
        {
        private const string DGNECPlugin_ID = "Bentley.DGNECPlugin";
        private const string DGNECPlugin_Display = "Bentley.DGNECPlugin";
        private const string DEFAULT_IMAGE_NAME = "DefaultImageName";
        private const string ECCLASS_ICON = "ECClass_ICON";
        private const string ECCLASS_ICON_PROPERTYNAME = "ICON_NAME";

        /// <summary>
        /// Created lazily on the first icon found and reused for every later conversion.
        /// </summary>
        private IconConverter m_converter;
        /// <summary>
        /// Holds the active file name seen on the last GetImage call; null both before the first
        /// call and when no file is active.
        /// </summary>
        private string m_previousActiveFileName;

        private static Bentley.Logging.ILogger s_logger = LoggerManager.CreateLogger ("DgnECPlugin.DGNECImageProvider");

        /// <summary>
        /// Gets the icon for the specified ImageKey.
        /// For DGN files:
        ///    The ImageId represents an iconname property on an ECClass
        ///    Use the extendedParameters to pass in the EC instance that contains the definition on that iconName property
        /// For other files:
        ///    This is the name of the image like "ECFolder" or "ECDocument16.png"
        /// </summary>
        /// <param name="connection">The DGN repository to find the image in.</param>
        /// <param name="imageId">The image id.</param>
        /// <param name="imageSize">Size of the image.</param>
        /// <param name="iconType">Type of the icon.</param>
        /// <param name="iconStyle">The icon style.</param>
        /// <param name="colorIndex">The color index.</param>
        /// <returns>An <see cref="Icon"/> object</returns>
        public Icon GetIcon (RepositoryConnection connection, string imageId, Size imageSize, IExtendedParameters extendedParameters, IconType iconType, IconStyle iconStyle, ColorIndex colorIndex)
            {
            // Passed by ref to the native icon constructor, which may change it; the adjusted size
            // is not returned to the caller.
            Size extractedSize = imageSize;
            Bentley.MicroStation.WinForms.Icon nativeIcon =
                new Bentley.MicroStation.WinForms.Icon (imageId, iconType, iconStyle, colorIndex, ref extractedSize);

            // The icon is taken before the native wrapper is disposed, so it has to stay valid on
            // its own after that call.
            Icon icon = nativeIcon.GetIcon();
            nativeIcon.Dispose();
            return icon;
            }

        /// <summary>
        /// Get an ImageKey for the class. It first looks for an IconName on the ECClass.
        /// If no IconName exists then it will look for a literal image with the name of the className.
        /// If that doesn't exist, then we will look on the base classes of this ECClass until we find an image.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="ecClass">The ec class.</param>
        /// <param name="size">The size.</param>
        /// <param name="extendedParameters">The extended parameters.</param>
        /// <returns>ImageKey</returns>
        public override ImageKey GetKeyFromClass
                    (
                    RepositoryConnection connection,
                    IECClass ecClass,
                    System.Drawing.Size size,
                    IExtendedParameters extendedParameters
                    )
            {
            // A custom image specification on the class takes precedence and its moniker is
            // returned without checking that an image exists for it.
            if (EncapsulatedECCustomAttribute<IExtensibleMetadata, CustomImageSpecification>.ExistsOn (ecClass))
                {
                CustomImageSpecification customImageSpec =
                    EncapsulatedECCustomAttribute<IExtensibleMetadata, CustomImageSpecification>.Get
                        (ecClass);

                return new ImageKey (customImageSpec.DefaultImageMoniker, size);
                }
            else
                {
                // The class-moniker key is returned only when GetImage actually finds an image, so
                // callers get null instead of a key that cannot be resolved.
                ImageKey key = new ImageKey (ImageKey.CreateECClassImageMoniker (ecClass), size);
                ECImage ecImage = GetImage (connection, key, extendedParameters);
                if (ecImage != null)
                    {
                    return key;
                    }
                }
            return null;
            }

        /// <summary>
        /// Gets an ECImage for the specified ECClass
        /// </summary>
        /// <param name="connection">RepositoryConnection</param>
        /// <param name="ecClass">IECClass</param>
        /// <param name="size">The size</param>
        /// <param name="extendedParameters">Extended parameters which contains the context, used to get the resource held by the provider.</param>
        /// <param name="tryDefaultNameInExtendedParameters">IfTrue then first look for literal image with the same name as found in the extended parameters</param>
        /// <param name="tryClassNameAsImageName">If True then next try a literal image with the same name as the name of the ecClass</param>
        /// <param name="tryBaseClassNamesAsImageName">If True then next try a literal image with the same name of the immediate ancestors</param>
        /// <returns>ECImage</returns>
        public ECImage GetImageForECClass
                    (
                    RepositoryConnection connection,
                    IECClass ecClass,
                    Size size,
                    IExtendedParameters extendedParameters,
                    bool tryDefaultNameInExtendedParameters,
                    bool tryClassNameAsImageName,
                    bool tryBaseClassNamesAsImageName
                    )
            {
            // GetKeyFromClass already resolved the class-moniker key once; when it succeeds, this
            // second GetImage call is normally answered from the cache.
            ImageKey imageKey = GetKeyFromClass (connection, ecClass, size, extendedParameters);
            ECImage ecImage = null;
            if (null != imageKey)
                {
                ecImage = GetImage (connection, imageKey, extendedParameters);
                }

            //Get it from default namein extended parameters
            if (ecImage == null)
                {
                // The default name is read with "as string", so a non-string value gives a null
                // image name for the literal key.
                if (tryDefaultNameInExtendedParameters && extendedParameters != null && extendedParameters.ContainsKey (DEFAULT_IMAGE_NAME))
                    {
                    string imageName = extendedParameters[DEFAULT_IMAGE_NAME] as string;
                    // Every fallback below uses the literal-image moniker type, so a name is
                    // looked up as given rather than through class metadata.
                    imageKey = new ImageKey ("ECLiteralImage", imageName, size);
                    ECImage defaultImage = GetImage (connection, imageKey, extendedParameters);
                    if (defaultImage != null)
                        {
                        return defaultImage;
                        }
                    }

                //Get it from class name
                if (tryClassNameAsImageName)
                    {
                    imageKey = new ImageKey ("ECLiteralImage", ecClass.Name, size);
                    ECImage located = GetImage (connection, imageKey, extendedParameters);
                    if (located != null)
                        {
                        return located;
                        }
                    }

                //Get it from base names
                if (tryBaseClassNamesAsImageName && ecClass.BaseClasses != null && ecClass.BaseClasses.GetEnumerator() != null)
                    {
                    // Base classes are searched depth first and the first hit wins, so the order
                    // of BaseClasses decides which ancestor image is used. The same flags are
                    // passed down, so each ancestor also tries the default name and its own class
                    // name.
                    foreach (IECClass baseClass in ecClass.BaseClasses)
                        {
                        ECImage baseImage = GetImageForECClass (connection, baseClass, size, extendedParameters,
                                                              tryDefaultNameInExtendedParameters, tryClassNameAsImageName,
                                                              tryBaseClassNamesAsImageName);

                        if (baseImage != null)
                            {
                            return baseImage;
                            }
                        }
                    }
                }

            // Reached with null when every enabled fallback fails, or with the image found through
            // the class key.
            return ecImage;
            }

        /// <summary>
        /// Gets the name of the active DGN file.
        /// </summary>
        /// <returns>A string containing the name of the active DGN file, or null if there is no active DGN file.</returns>
        private static string GetActiveFileName ()
            {
            // The master file object is disposed on leaving the block, so only its file name
            // string is passed out.
            using (DgnFileObject dgnObjectMaster = DgnFileObject.GetMasterFile())
                {
                if (dgnObjectMaster != null && dgnObjectMaster.DgnFileIntPtr != IntPtr.Zero)
                    {
                    return dgnObjectMaster.Filename;
                    }
                }

            return null;
            }

        /// <summary>
        /// This is called by the ImageService to get an image for the specified Image Id.
        ///
        /// In a <b>DGN file,</b>:
        /// <list type="bullet">
        ///   <item>
        ///       The <i>ImageId</i> should represents an <i>iconname</i> property on an ECInstance.
        ///       If it not the <i>iconname</i> property, then this method use the <paramref name="extendedParameters"/> to
        ///       get the instance that contains the definition on that iconname property.
        ///   </item>
        /// </list>
        ///
        /// In <b>non-DGN files</b>:
        /// <list type="bullet">
        ///   <item>The <i>ImageId</i> is the name of the image like "ECFolder" or "ECDocument16.png"</item>
        /// </list>
        /// </summary>
        /// <param name="connection">The connetion.</param>
        /// <param name="imageKey">The image key.</param>
        /// <param name="extendedParameters">The extended parameters.</param>
        /// <returns>The ECImage that fits the image key specification.</returns>
        public override ECImage GetImage
                    (
                    RepositoryConnection connection,
                    ImageKey imageKey,
                    IExtendedParameters extendedParameters
                    )
            {
            if (null == imageKey)
                {
                throw ThrowingPolicy.Apply(new ArgumentNullException ("imageKey"));
                }

            // Unsupported moniker types return null before the cache is touched, so they never
            // clear or fill it.
            if (!IsImageMonikerTypeSupported(imageKey.Type))
                {
                return null;
                }

            ECImage image = null;

            // Clear our cache whenever the active file name changes.
            string activeFileName = GetActiveFileName ();
            // Cached images belong to one active file. Switching files, or going to or from having
            // none, empties the cache before any lookup so images from another file are not
            // reused.
            if (activeFileName != m_previousActiveFileName)
                {
                ClearCache ();
                m_previousActiveFileName = activeFileName;
                }

            if (TryGetCachedImage (imageKey, out image, extendedParameters))
                {
                return image;
                }

            ECImage ecImage = null;
            // Names are tried in the order given, and the search stops at the first that yields an
            // image.
            IList<string> names = GetCandidateImageNames(imageKey);

            foreach (string name in names)
                {
                ecImage = null;
                // Search in MicroStation resources
                if (s_logger.isSeverityEnabled(SEVERITY.LOG_INFO))
                    s_logger.info ("GetImage: Getting image from MicroStation resources. Image name: " + name);

                // MicroStation resources are checked first; reference models are searched only
                // when no icon is returned at all.
                Icon microstationIcon = GetIcon(connection, name, imageKey.Size, extendedParameters,
                IconType.Smooth, IconStyle.Normal, ColorIndex.None);

                if (microstationIcon != null)
                    {
                    if (m_converter == null)
                        m_converter = new IconConverter();

                    // An icon the converter rejects is disposed and gives no image, and in that
                    // case the reference models are not searched for that name.
                    if (m_converter.IsValid (microstationIcon))
                        {
                        ecImage = new ECImage();
                        ecImage.Image = (Image) m_converter.ConvertTo (microstationIcon, typeof (Image));
                        ecImage.Key = imageKey;
                        }
                    // The converted image is a separate object, so the icon is disposed whether or
                    // not the conversion succeeded.
                    microstationIcon.Dispose();
                    if (ecImage != null)
                        ecImage.SuggestedFileName = name + ".ico";
                    }
                else
                    {
                    // Search in MicroStation Reference Models
                    if (s_logger.isSeverityEnabled(SEVERITY.LOG_INFO))
                        s_logger.info("GetImage: Searching for the image in reference model. Image name: " + name);

                    Image image2 = MicrostationCommands.FindImageEmbeddedInReferenceModels(name, imageKey.Size);

                    if (image2 != null)
                        {
                        ecImage = new ECImage();
                        ecImage.Image = image2;
                        ecImage.Key = imageKey;
                        ecImage.SuggestedFileName = name + ".ico";
                        }
                    }

                if (ecImage != null)
                    {
                    // No need to keep looking, we found an image.
                    break;
                    }
                }

            // A null result is cached as well, so a miss is stored the same way as a found image
            // until the cache is next cleared.
            CacheECImage(imageKey, ecImage, extendedParameters);

            return ecImage;
            }

        /// <summary>
        /// Override to provide an unique identifier that represents you, as an implementer. This identifier is used in a number of ways:
        /// It lets the WSG know what RepositoryProvider to load to handle a given repository
        /// It lets the WSG know who you are when a repository asks for the ECSession (see ECSessionProvider.GetECSession)
        /// It lets the WSG send you back your multi-file configuration information when a user requests it
        /// </summary>
        /// <param name="session">The session.</param>
        /// <returns>ECPluginIdentifier</returns>
        public override ECPluginIdentifier GetECPluginIdentifier(ECSession session)
            {
            // Identifier and display name share the same string.
            return new ECPluginIdentifier (DGNECPlugin_ID, DGNECPlugin_Display);
            }

        /// <summary>
        /// Gets the provider policy. This allows an implementing ECExtension to provide context-senstive policiy based on the search context.
        /// </summary>
        /// <param name="policy">The policy.</param>
        /// <param name="policyAssertions">The policy assertions.</param>
        /// <param name="contextData">The context data.</param>
        public static void GetProviderPolicy
                    (
                    ImageServicePolicy policy,
                    ICollection<string> policyAssertions,
                    System.Collections.IDictionary contextData
                    )
            {
            }

        /// <summary>
        ///  Gets the repository policy. This allows an implementing ECExtension to provide context-senstive policiy based on the search context.
        /// </summary>
        /// <param name="policy">The policy.</param>
        /// <param name="repositoryIdentifier">The repository identifier.</param>
        /// <param name="policyAssertions">The policy assertions.</param>
        /// <param name="contextData">The context data.</param>
        public static void GetRepositoryPolicy
                    (
                    ImageServicePolicy policy,
                    RepositoryIdentifier repositoryIdentifier,
                    ICollection<string> policyAssertions,
                    System.Collections.IDictionary contextData
                    )
            {
            }

        /// <summary>
        /// Gets the repository connection policy. This allows an implementing ECExtension to provide context-senstive policiy based on the search context.
        /// </summary>
        /// <param name="policy">The policy.</param>
        /// <param name="repositoryConnection">The repository connection.</param>
        /// <param name="policyAssertions">The policy assertions.</param>
        /// <param name="contextData">The context data.</param>
        public static void GetRepositoryConnectionPolicy
                    (
                    ImageServicePolicy policy,
                    RepositoryConnection repositoryConnection,
                    ICollection<string> policyAssertions,
                    System.Collections.IDictionary contextData
                    )
            {
            }

        /// <summary>
        /// Gets the class policy. This allows an implementing ECExtension to provide context-senstive policiy based on the search context.
        /// </summary>
        /// <param name="policy">The policy.</param>
        /// <param name="repositoryConnection">The repository connection.</param>
        /// <param name="ecClass">The ec class.</param>
        /// <param name="policyAssertions">The policy assertions.</param>
        /// <param name="contextData">The context data.</param>
        public static void GetClassPolicy
                    (
                    ImageServicePolicy policy,
                    RepositoryConnection repositoryConnection,
                    IECClass ecClass,
                    ICollection<string> policyAssertions,
                    System.Collections.IDictionary contextData
                    )
            {
            }

        /// <summary>
        /// Gets the instance policy. This allows an implementing ECExtension to provide context-senstive policiy based on the search context.
        /// </summary>
        /// <param name="policy">The policy.</param>
        /// <param name="repositoryConnection">The repository connection.</param>
        /// <param name="instance">The instance.</param>
        /// <param name="policyAssertions">The policy assertions.</param>
        /// <param name="contextData">The context data.</param>
        public static void GetInstancePolicy
                    (
                    ImageServicePolicy policy,
                    RepositoryConnection repositoryConnection,
                    IECInstance instance,
                    ICollection<string> policyAssertions,
                    System.Collections.IDictionary contextData
                    )
            {
            }

        /// <summary>
        /// Gets the instance policy. This allows an implementing ECExtension to provide context-senstive policiy based on the search context.
        /// </summary>
        /// <param name="policy">The policy.</param>
        /// <param name="repositoryConnection">The repository connection.</param>
        /// <param name="typedKey">The typed key.</param>
        /// <param name="policyAssertions">The policy assertions.</param>
        /// <param name="contextData">The context data.</param>
        public static void GetInstancePolicy
                    (
                    ImageServicePolicy policy,
                    RepositoryConnection repositoryConnection,
                    ECTypedKey typedKey,
                    ICollection<string> policyAssertions,
                    System.Collections.IDictionary contextData
                    )
            {
            }
        }
    }
