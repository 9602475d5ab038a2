/*
 * Finds, through reflection, every type that implements a given interface and has a public
 * parameterless constructor. It hands out one lazily created instance per type, keyed by the
 * type's full name. The constructor runs the whole scan once: first over the assemblies already
 * loaded in the current AppDomain, then over each DLL in the folder that holds this assembly.
 * Those DLLs are loaded reflection-only so they can be inspected. A name is added only if it is
 * not already present, so a type found in a loaded assembly wins over a same-named type in a
 * folder DLL. Any assembly or type that fails to load or to be inspected is skipped without error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Bentley.EC.SQLAdapter
    {
    /// <summary>
    /// Loads any implementation of given interface
    /// </summary>
    public class InterfaceImplementationsLoader
        {
        /// <summary>
        ///  list of all loaded constructors. key - type name
        /// </summary>
        private readonly Dictionary<string, ConstructorInfo> _constructors = new Dictionary<string, ConstructorInfo>();

        /// <summary>
        /// list of all created instances. key - type name
        /// </summary>
        private readonly Dictionary<string, object> _instances = new Dictionary<string, object>();

        /// <summary>
        /// Loads all implementations of given interface
        /// </summary>
        /// <param name = "type">the interface</param>
        public InterfaceImplementationsLoader (Type type)
            {
            LoadImplementationsOf(type);
            }

        /// <summary>
        /// gets loaded implementation instance
        /// </summary>
        public object GetImplementation(string fullName)
            {
            // A null or empty name returns null rather than throwing, just as an unknown name does
            // below.
            if (string.IsNullOrEmpty(fullName))
                {
                return null;
                }
            if (_constructors.ContainsKey(fullName))
                {
                // The instance is created on first request and cached. Every later call for the
                // same name therefore returns that same shared object.
                if (false == _instances.ContainsKey(fullName))
                    {
                    try
                        {
                        _instances[fullName] = _constructors[fullName].Invoke(new object[] { });
                        }
                    catch
                        {
                        // If the constructor throws, the method returns null and caches nothing,
                        // so the next call for this name tries to construct it again.
                        return null;
                        }
                    }
                return _instances[fullName];
                }
            return null;
            }

        /// <summary>
        /// returns all names of available implementations
        /// </summary>
        public ICollection<string> AvailableImplementationsNames
            {
            // Returns the live key collection. A name listed here can still yield null from
            // GetImplementation if its constructor throws.
            get { return _constructors.Keys; }
            }

        /// <summary>
        /// loads all available implementations
        /// </summary>
        private void LoadImplementationsOf(Type type)
            {
            //Handle current app domain
            Assembly[] domainAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            // Assemblies already loaded are searched first, so their types take precedence over
            // same-named types found in the folder scan below.
            foreach (Assembly domainAssembly in domainAssemblies)
                {
                SearchInAssembly(domainAssembly, type);
                }

            //Handle assemblies withing the working folder
            string currDir = new Uri(typeof(InterfaceImplementationsLoader).Assembly.EscapedCodeBase).LocalPath;
            // The code base is a file URI; the Uri LocalPath above turns it into a local file
            // path, and GetDirectoryName then drops the file name to leave the folder.
            currDir = Path.GetDirectoryName(currDir);
            if (false == Directory.Exists(currDir))
                {
                return;
                }
            string[] assemblies = Directory.GetFiles(currDir, "*.dll");
            Assembly assembly;
            foreach (string file in assemblies)
                {
                try
                    {
                    // A reflection-only load lets the types be inspected without running any of
                    // their code. Files that are not loadable .NET assemblies throw and are
                    // skipped.
                    assembly = Assembly.ReflectionOnlyLoadFrom(file);
                    }
                catch
                    {
                    continue;
                    }
                if (null != assembly)
                    {
                    SearchInAssembly(assembly, type);
                    }
                }
            }

        /// <summary>
        /// searches in provided <paramref name="asm"/> for implementations of <paramref name="type"/>
        /// </summary>
        private void SearchInAssembly(Assembly asm, Type type)
            {
            Type[] types;
            try
                {
                types = asm.GetTypes();
                }
            catch
                {
                // GetTypes can throw when some of the types fail to load. In that case the whole
                // assembly is skipped.
                return;
                }
            foreach (Type t in types)
                {
                try
                    {
                    // Matching the interface by its full name rather than by Type identity also
                    // finds it on reflection-only types, whose Type objects differ from the
                    // runtime ones.
                    Type pk = t.GetInterface(type.FullName);
                    if (null == pk)
                        {
                        continue;
                        }
                    ConstructorInfo constructorInfo = t.GetConstructor(new Type[] { });
                    if (null == constructorInfo)
                        {
                        continue;
                        }
                    // The first type found under a given full name is kept; later duplicates from
                    // other assemblies are ignored.
                    if (false == _constructors.ContainsKey(t.FullName))
                        {
                        if (asm.ReflectionOnly)
                            {
                            // A constructor from a reflection-only assembly cannot be invoked, so
                            // the assembly is loaded again for execution and the constructor is
                            // looked up on the runtime type. If the type is missing, GetType
                            // throws and the empty catch skips that type.
                            constructorInfo = Assembly.LoadFrom(asm.Location).GetType(t.FullName, true).GetConstructor(new Type[] { });
                            }
                        if (null == constructorInfo)
                            {
                            continue;
                            }
                        _constructors.Add(t.FullName, constructorInfo);
                        }
                    }
                catch
                    {
                    }
                }
            }
        }
    }
