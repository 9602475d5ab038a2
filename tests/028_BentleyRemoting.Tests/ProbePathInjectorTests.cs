using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using Bentley.Remoting;
using Xunit;

namespace Remoting.Tests
{
    public class ProbePathInjectorTests
    {
        private class MapMacros : IMacro
        {
            private readonly string m_name, m_value;
            public MapMacros (string name, string value) { m_name = name; m_value = value; }
            public string ExpandEmbeddedMacros (string s) { return s; }
            public string GetMacro (string name) { return name == m_name ? m_value : null; }
        }

        /// <summary>Writes an assembly NAME of the given version into a new folder (its name in mixed case).</summary>
        private static string MakeAssembly (string name, string version)
        {
            string dir = Path.Combine (Path.GetTempPath (), "Probe_" + name + "_V" + version.Replace ('.', '_') + "_" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (dir);
            AssemblyName an = new AssemblyName (name) { Version = new Version (version) };
            AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly (an, AssemblyBuilderAccess.Save, dir);
            ab.DefineDynamicModule (name, name + ".dll");
            ab.Save (name + ".dll");
            return dir;
        }

        [Fact]
        public void MissingAssemblyLoadsFromMacroFoldersFirstThenPaths ()
        {
            string pathDir = MakeAssembly ("ProbeFirst", "1.0.0.0");
            string macroDir = MakeAssembly ("ProbeFirst", "2.0.0.0");
            ProbePathInjector injector = new ProbePathInjector ();
            injector.AddPathToProbePathList (pathDir);
            injector.AddMacroToProbePathList ("Probe_Dirs");
            injector.Activate (new MapMacros ("Probe_Dirs", "/no/such/dir;" + macroDir));
            try
            {
                Assert.Equal (new Version (2, 0, 0, 0), Assembly.Load ("ProbeFirst").GetName ().Version);
                Assert.Throws<InvalidOperationException> (() => injector.Activate (new MapMacros ("x", null)));
            }
            finally
            {
                injector.Deactivate ();
            }
        }

        [Fact]
        public void FullNameIsCheckedAndNamesCompareIgnoringCase ()
        {
            string v2 = MakeAssembly ("ProbeExact", "2.0.0.0");
            string v1 = MakeAssembly ("ProbeExact", "1.0.0.0");
            ProbePathInjector injector = new ProbePathInjector ();
            injector.AddPathToProbePathList (v2);
            injector.AddPathToProbePathList (v2.ToUpperInvariant ());
            injector.AddPathToProbePathList (v1);
            injector.RemovePathFromProbePathList (v1.ToLowerInvariant ());
            injector.AddPathToProbePathList (v1);
            injector.Activate (new MapMacros ("x", null));
            try
            {
                Assert.Throws<FileNotFoundException> (() => Assembly.Load ("ProbeExact, Version=3.0.0.0, Culture=neutral, PublicKeyToken=null"));
                Assert.Equal (v1, Path.GetDirectoryName (Assembly.Load ("ProbeExact, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null").Location));
            }
            finally
            {
                injector.Deactivate ();
            }
        }

        /// <summary>Calls Module.NAME as native code does: pointers passed as plain addresses.</summary>
        private static object CallModule (string name, Type[] signature, params object[] args)
        {
            Type module = typeof (ProbePathInjector).Assembly.GetType ("Bentley.Remoting.Module");
            MethodInfo target = module.GetMethod (name, BindingFlags.Public | BindingFlags.Static, null, signature, null);
            Type[] parameters = Array.ConvertAll (signature, t => t.IsPointer ? typeof (IntPtr) : t);
            DynamicMethod call = new DynamicMethod (name, target.ReturnType.IsPointer ? typeof (IntPtr) : target.ReturnType, parameters, typeof (ProbePathInjectorTests).Module, true);
            ILGenerator il = call.GetILGenerator ();
            for (int i = 0; i < parameters.Length; i++)
                il.Emit (OpCodes.Ldarg, i);
            il.Emit (OpCodes.Call, target);
            il.Emit (OpCodes.Ret);
            return call.Invoke (null, args);
        }

        [Fact]
        public unsafe void NativeBridgeReachesTheInjectorThroughItsSlotsAndUnloadDropsTheDomain ()
        {
            Assembly part = typeof (ProbePathInjector).Assembly;
            Type remotePtr = part.GetType ("Bentley.Remoting.RemoteProbePathInjector").MakePointerType ();
            Type nativePtr = part.GetType ("Bentley.Remoting.ProbePathInjectorNative").MakePointerType ();
            IntPtr remote = Marshal.AllocHGlobal (12);
            try
            {
                CallModule ("InitInjectorRoot", new[] { typeof (int*), typeof (ProbePathInjector) }, remote + 4, new ProbePathInjector ());
                CallModule ("InitDomainRoot", new[] { typeof (int*) }, remote + 8);
                AppDomain domain = AppDomain.CreateDomain ("ProbeRemote");
                CallModule ("SetDomain", new[] { typeof (int*), typeof (AppDomain) }, remote + 8, domain);

                string dir = MakeAssembly ("ProbeNative", "1.0.0.0");
                fixed (char* path = dir)
                    CallModule ("AddPathToProbePathList", new[] { nativePtr, typeof (char*) }, remote, (IntPtr) path);
                CallModule ("Activate", new[] { nativePtr }, remote);
                Assert.Equal (dir, Path.GetDirectoryName (Assembly.Load ("ProbeNative").Location));

                int gch = (int) CallModule ("GetAppDomainHandle", new[] { remotePtr }, remote);
                Assert.Same (domain, GCHandle.FromIntPtr (new IntPtr (gch)).Target);
                CallModule ("FreeAppDomainHandle", new[] { remotePtr, typeof (int) }, remote, gch);

                CallModule ("Unload", new[] { remotePtr }, remote);
                Assert.Equal (0, (int) CallModule ("GetAppDomainHandle", new[] { remotePtr }, remote));
                Assert.Throws<AppDomainUnloadedException> (() => domain.FriendlyName);
            }
            finally
            {
                Marshal.FreeHGlobal (remote);
            }
        }
    }
}
