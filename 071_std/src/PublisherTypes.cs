// The publisher's types that the glue names but that are not here: its native option blocks (opaque, sized by the
// offsets the glue uses), its utilities and the DGN persistence layer it drives. Plain versions that let the glue
// run: no model is published here.
using System.Runtime.InteropServices;
using Bentley.ECObjects.Instance;
using Bentley.Logging;

namespace Bentley.MicroStation.IModel
{
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct PublishOptions
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 124)]
    internal struct PackageOptions
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 120)]
    internal struct PackageProtectionOptions
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct SourceFiles
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 48)]
    internal struct CallbackManager
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal struct IModelPublisher
    {
    }

    internal enum LicenseType
    {
        None = 0,
        Password = 1,
        Certificate = 2,
    }

    internal static class PublishDgnUtils
    {
        private static ILogger s_log;

        internal static ILogger Log
        {
            get { return s_log ?? (s_log = LoggerRegistry.CreateLogger("Bentley.MicroStation.IModel")); }
        }

        internal static bool IsDebugEnabled
        {
            get { return Log.isSeverityEnabled(SEVERITY.LOG_DEBUG); }
        }

        /// <summary>
        /// Whether the transformation stored with the i-model differs from the given one; none is stored here, so
        /// it is reported missing and as different.
        /// </summary>
        internal static unsafe bool IsTransformationMetadataDifferent(char* sourceFileName, char* imodelFileName, string transformationMetadata, bool* isTransformationMetadataExists)
        {
            *isTransformationMetadataExists = false;
            return true;
        }
    }
}

namespace Bentley.DGNECPlugin
{
    /// <summary>What an instance-loading callback is given: the instance loaded.</summary>
    internal class InstanceArgs
    {
        internal InstanceArgs(IECInstance instance)
        {
            ECInstance = instance;
        }

        internal IECInstance ECInstance { get; private set; }
    }

    /// <summary>The DGN persistence layer's per-file state and memory checks, as the publisher's glue drives them.</summary>
    internal static class DgnPersistence
    {
        /// <summary>The file header element met first in a walk; null until one is met.</summary>
        internal static int? s_dgnFileHeaderElmRef;
        /// <summary>The address space (bytes) to keep free while publishing.</summary>
        internal static uint AddressSpaceBuffer = 64u * 1024u * 1024u;
        private static int s_memoryTestMegabytes;

        /// <summary>Elements of type 9 (the file header) are the standard logical elements the walk remembers.</summary>
        internal static bool IsStandardLogicalElement(int elementRef)
        {
            return 0 != elementRef && 9 == Module1.elementRef_getElemType(elementRef);
        }

        internal static unsafe void TraverseMSElements(int elementRef, Bentley.Ustn.DgnModelRef* targetModelRefP)
        {
        }

        internal static unsafe bool ModelPreProcessOperations(Bentley.Ustn.DgnModelRef* modelRef, string fileName)
        {
            return null != modelRef;
        }

        internal static unsafe bool ModelPostProcessOperations(Bentley.Ustn.DgnModelRef* modelRef, bool processed)
        {
            return processed;
        }

        /// <summary>Memory ran low: the per-file caches are dropped (and collected when asked).</summary>
        internal static void HandleDepletedMemory(bool collect)
        {
            CleanUp();
            if (collect)
                System.GC.Collect();
        }

        internal static void InitializeManagedMemoryTest(int megabytes)
        {
            s_memoryTestMegabytes = megabytes;
        }

        /// <summary>Whether the managed heap can still give the block the test asks for.</summary>
        internal static bool TestAvailableManagedMemory(bool collectFirst)
        {
            if (collectFirst)
                System.GC.Collect();
            try
            {
                using (new System.Runtime.MemoryFailPoint(System.Math.Max(1, s_memoryTestMegabytes)))
                    return true;
            }
            catch (System.InsufficientMemoryException)
            {
                return false;
            }
        }

        internal static void CleanUp()
        {
            s_dgnFileHeaderElmRef = null;
        }
    }
}
