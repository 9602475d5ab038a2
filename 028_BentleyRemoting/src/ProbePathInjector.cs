namespace Bentley.Remoting
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// AssemblyResolve will look for a requested assembly first in the directories held by the registered macros,
    /// then in the registered paths.
    /// ie if looking for a.dll, it looks for SomeDir1/a.dll, SomeDir2/a.dll from the macros,
    /// if failed, SomeOtherDir/a.dll from the paths
    /// if failed, null
    /// </summary>
    public class ProbePathInjector : MarshalByRefObject
    {
        public ProbePathInjector()
        {
        }
        /// <summary>
        /// Set by Activate and used by every resolve; a resolve before Activate cannot happen
        /// because the handler is hooked only after this field is assigned.
        /// </summary>
        private IMacro m_macroProvider = null;

        private ResolveEventHandler m_resolveEventHandler = null;
        /// <summary>
        /// Created on first use, so an instance that never registers a macro keeps no list. Entries
        /// keep their spelling and are compared ignoring case, without duplicates.
        /// </summary>
        private ArrayList MacrosToProbe
        {
            get
            {
                if (null == m_macrosToProbe)
                    m_macrosToProbe = new ArrayList();
                return m_macrosToProbe;
            }
        }
        /// <summary>
        /// Same lazy creation as MacrosToProbe; entries are paths as given, searched after every
        /// directory taken from the macros.
        /// </summary>
        private ArrayList PathsToProbe
        {
            get
            {
                if (null == m_pathsToProbe)
                    m_pathsToProbe = new ArrayList();
                return m_pathsToProbe;
            }
        }
        private ArrayList m_macrosToProbe = null;
        private ArrayList m_pathsToProbe = null;

        /// <summary>
        /// Hooks the AssemblyResolve event.
        /// </summary>
        public void Activate()
        {
            IMacro macroProvider = new EnvironmentMacroProvider();
            Activate(macroProvider);
        }

        /// <summary>
        /// Hooks the AssemblyResolve event.
        /// </summary>
        public void Activate(IMacro macroProvider)
        {
            // A second Activate would hook a second handler and orphan the first, so an active
            // instance refuses until Deactivate clears the handler.
            if (null != m_resolveEventHandler)
            {
                throw new InvalidOperationException("This ProbePathInjector instance is already active.");
            }
            if (null == macroProvider)
            {
                throw new ArgumentNullException("An instance of Bentley::Remoting::IMacro is required.");
            }

            m_macroProvider = macroProvider;

            // The delegate is kept so that the same instance can be removed from the event later;
            // removing a fresh delegate would still match, but keeping it also marks the active
            // state.
            m_resolveEventHandler = new ResolveEventHandler(AssemblyResolver);
            AppDomain.CurrentDomain.AssemblyResolve += m_resolveEventHandler;
        }

        /// <summary>
        /// Unhooks the AssemblyReslove event.
        /// </summary>
        public void Deactivate()
        {
            if (null != m_resolveEventHandler)
            {
                AppDomain.CurrentDomain.AssemblyResolve -= m_resolveEventHandler;
                m_resolveEventHandler = null; // we only want to be able to deactivate once.
            }
        }

        /// <summary>
        /// Adds a path to the image list
        /// </summary>
        /// <param name="singlePath"></param>
        public void AddPathToProbePathList(string singlePath)
        {
            // The spelling is kept (names and folders are case-sensitive on some systems); the
            // comparison ignores case.
            string pathToAdd = singlePath;

            // Case is ignored, so "c:\Bin" and "C:\BIN" count as one entry.
            int index = IndexOfIgnoreCase(PathsToProbe, pathToAdd);

            if (-1 == index)
            {
                PathsToProbe.Add(pathToAdd);
                return;
            }
        }

        /// <summary>
        /// Removes a path from the image list
        /// </summary>
        /// <param name="singlePath"></param>
        public void RemovePathFromProbePathList(string singlePath)
        {
            // Case is ignored as in Add, so any casing of a stored path removes it; an unknown or
            // null path leaves the list unchanged.
            int index = IndexOfIgnoreCase(PathsToProbe, singlePath);

            if (-1 != index)
                PathsToProbe.RemoveAt(index);
        }

        /// <summary>
        /// Adds the specified macro's value to the image list
        /// </summary>
        /// <param name="macroName"></param>
        public void AddMacroToProbePathList(string macroName)
        {
            // The spelling is kept (names and folders are case-sensitive on some systems); the
            // comparison ignores case.
            string pathToAdd = macroName;

            // Macro names are deduplicated case-insensitively in the same way as paths.
            int index = IndexOfIgnoreCase(MacrosToProbe, pathToAdd);

            if (-1 == index)
            {
                MacrosToProbe.Add(pathToAdd);
                return;
            }
        }

        /// <summary>
        /// Removes the value corresponding to the specified macro from our search list
        /// </summary>
        /// <param name="macroName"></param>
        public void RemoveMacroFromProbePathList(string macroName)
        {
            // Mirrors RemovePathFromProbePathList for macro names; nothing happens if the name was
            // never added.
            int index = IndexOfIgnoreCase(MacrosToProbe, macroName);

            if (-1 != index)
                MacrosToProbe.RemoveAt(index);
        }

        private static int IndexOfIgnoreCase(ArrayList list, string value)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (0 == string.Compare((string)list[i], value, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Loads the first assembly found in the given directories that matches the requested name
        /// </summary>
        /// <param name="parsedAssemblyName"></param>
        /// <param name="directoryList"></param>
        private Assembly LoadAssemblyUsingDirectoryList(ParsedAssemblyName parsedAssemblyName, ArrayList directoryList)
        {
            String strAssemblyPath;
            String strFileName;
            String strDirectoryPath;

            // Create both the exe and the dll name we expect to find
            string expectedExeName = parsedAssemblyName.TextName + ".exe";
            string expectedDLLName = parsedAssemblyName.TextName + ".dll";

            // Go through each path folder we know about looking for the a file with the given name
            for (int i = 0; i < directoryList.Count; i++)
            {
                strDirectoryPath = (String)directoryList[i];

                // Every directory entry is expanded again at resolve time, so a registered path
                // such as "%ROOT%\BIN" follows the current variable value.
                string directoryPath = m_macroProvider.ExpandEmbeddedMacros(strDirectoryPath);

                // Missing directories, including empty entries left by a trailing ";" in a macro
                // value, are skipped rather than raising.
                if (Directory.Exists(directoryPath))
                {
                    // Loop through any file in that folder
                    string[] fileList = Directory.GetFiles(directoryPath);
                    for (int j = 0; j < fileList.Length; j++)
                    {
                        strAssemblyPath = fileList[j];

                        strFileName = Path.GetFileName(strAssemblyPath);

                        // If we find a file name we are looking for, do additional check to verify we're actually loading the assembly we want.
                        if (0 == string.Compare(expectedExeName, strFileName, true) || 0 == string.Compare(expectedDLLName, strFileName, true))
                        {
                            try
                            {
                                // Reading the name from the file lets a same-named file with the
                                // wrong version, culture, key token or architecture be skipped;
                                // unreadable or non-assembly files are also skipped by the catch.
                                ParsedAssemblyName attemptedAssemblyName = new ParsedAssemblyName(AssemblyName.GetAssemblyName(strAssemblyPath).FullName);

                                if (!attemptedAssemblyName.IsMatch(parsedAssemblyName))
                                    continue;
                            }
                            catch (Exception)
                            {
                                continue;
                            }

                            // LoadFrom is outside the try, so a load failure on a file that passed
                            // the name check propagates to the resolving runtime instead of moving
                            // on.
                            Assembly possibleAssemblyMatch = Assembly.LoadFrom(strAssemblyPath);
                            // found our match!
                            return possibleAssemblyMatch;                            
                        }
                    }
                }
            }
            // Null tells the runtime this handler could not supply the assembly.
            return null;
        }

        private ArrayList PathListFromMacroList(ArrayList macroList)
        {
            ArrayList dirList = new ArrayList();
            for (int index = 0; index < macroList.Count; ++index)
            {
                string singleMacro = (string)macroList[index];
                string singleMacroValue = m_macroProvider.GetMacro(singleMacro);

                // An unset macro contributes nothing. A value "A;B" adds "A" and "B" in that
                // order, ahead of later macros.
                if (null != singleMacroValue)
                {
                    string[] paths = singleMacroValue.Split(";".ToCharArray());
                    for (int i = 0; i < paths.Length; ++i)
                        dirList.Add(paths[i]);
                }
            }
            return dirList;
        }

        /// <summary>
        /// Handles the AssemblyResolve event by searching the macro directories and then the registered paths.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private Assembly AssemblyResolver(object sender, ResolveEventArgs args)
        {
            ArrayList directoryList;

            // Parse out the components of the requested assembly path so we can match it exactly.
            ParsedAssemblyName requestedAssemblyName = new ParsedAssemblyName(args.Name);

            // Macro values are read on every resolve, so changes to the variables take effect
            // without re-registering; registered paths always come after them.
            directoryList = PathListFromMacroList(MacrosToProbe);
            directoryList.AddRange(PathsToProbe);

            return LoadAssemblyUsingDirectoryList(requestedAssemblyName, directoryList);
        }

        /// <summary>
        /// Breaks an assembly name into its component parts.
        /// </summary>
        /// <example>The name, Lifecycle, fullName=Lifecycle, Version=1.0.0.28027, Culture=neutral, PublicKeyToken=c6bf6366c5a2e077, processorArchitecture="msil" will be
        /// broken out into Text Name::= "Lifecycle", Culture = "neutral", PublicKeyToken="c6bf6366c5a2e077", Version="1.0.0.2802", ProcessorArchitecture="msil".
        /// These properties can then be used to determine if a requested assembly matches a loaded assemlby.</example>
        private class ParsedAssemblyName
        {
            // ::= <simple name>, PublicKeyToken=...| Version=... | Culture= ...| ProcessorArchitecture=...
            public string TextName = null;

            private string m_culture = null;
            private string m_publicKeyToken = null;
            private string m_version = null;
            private string m_processorArchitecture = null;

            public string Culture
            {
                get { return m_culture; }
            }

            public string PublicKeyToken
            {
                get { return m_publicKeyToken; }
            }

            public string Version
            {
                get { return m_version; }
            }

            public string ProcessorArchitecture
            {
                get { return m_processorArchitecture; }
            }

            // All name-value pairs are optional
            public ParsedAssemblyName(string displayName)
            {
                // Splitting on "," and "=" assumes no commas or equals signs inside values. A pair
                // without "=" makes attrAndValue[1] throw, which the resolver does not catch.
                string[] nameValuePairs = displayName.Split(",".ToCharArray());

                // First section is the name and it is mandatory
                TextName = nameValuePairs[0];

                char[] nameValueSeperator = "=".ToCharArray();

                // For each section there is a name value pair.  
                for (int i = 1; i < nameValuePairs.Length; i++)
                {
                    string[] attrAndValue = nameValuePairs[i].Split(nameValueSeperator);

                    string attribute = attrAndValue[0].Trim();
                    string value = attrAndValue[1].Trim();

                    // Attribute names compare case-insensitively; unknown attributes are ignored
                    // and leave the known fields null.
                    if (0 == string.Compare("PublicKeyToken", attribute, true))
                        m_publicKeyToken = value;
                    else if (0 == string.Compare("Culture", attribute, true))
                        m_culture = value;
                    else if (0 == string.Compare("Version", attribute, true))
                        m_version = value;
                    else if (0 == string.Compare("ProcessorArchitecture", attribute, true))
                        m_processorArchitecture = value;
                }
            }

            public override string ToString()
            {
                // Fields are appended in Culture, PublicKeyToken, Version, ProcessorArchitecture
                // order, each only when known.
                string returnName = string.Copy(TextName);

                // Format must match this structure to be recognized as a fusion name 
                // <simple name>, PublicKeyToken=...| Version=... | Culture= ...| ProcessorArchitecture=...
                if (null != Culture)
                    returnName = string.Format("{0}, Culture={1}", returnName, Culture);
                if (null != PublicKeyToken)
                    returnName = string.Format("{0}, PublicKeyToken={1}", returnName, PublicKeyToken);
                if (null != Version)
                    returnName = string.Format("{0}, Version={1}", returnName, Version);
                if (null != ProcessorArchitecture)
                    returnName = string.Format("{0}, ProcessorArchitecture={1}", returnName, ProcessorArchitecture);

                return returnName;
            }

            /// <summary>
            /// Do these two names match?   They match if all known values are equal (or not known for any one instance).  
            /// </summary>
            /// <example>For example "Lifecycle" will match "Lifecycle, Version=1.0.0.0, PublickeyToken=c6bf6366c5a2e077"
            /// since we don't know the Lifecycle doesn't have a PublicKeyToken or version specified.
            /// But "Lifecycle, Version=1.0.0.0, Culture=neural, PublickeyToken=c6bf6366c5a2e077" will not match
            /// "Lifecycle, Version=1.0.0.0, culture=english, PublickeyToken=c6bf6366c5a2e077" since the cultures are different.</example>
            [return: MarshalAs(UnmanagedType.U1)]
            public bool IsMatch(ParsedAssemblyName name2Test)
            {
                bool bMatches;

                if (null != name2Test && 0 == string.Compare(TextName, name2Test.TextName, true)
                    && (null == m_culture || null == name2Test.m_culture || 0 == string.Compare(m_culture, name2Test.m_culture, true))
                    && (null == m_publicKeyToken || null == name2Test.m_publicKeyToken|| 0 == string.Compare(m_publicKeyToken, name2Test.m_publicKeyToken, true))
                    && (null == m_version || null == name2Test.m_version || 0 == string.Compare(m_version, name2Test.m_version, true))
                    && (null == m_processorArchitecture || null == name2Test.m_processorArchitecture|| 0 == string.Compare(m_processorArchitecture, name2Test.m_processorArchitecture, true)))
                {
                    bMatches = true;
                }
                else
                {
                    bMatches = false;
                }

                return bMatches;
            }
        }

        /// <summary>
        /// This is the default macro provider.  It simply passes through requests to the environment.
        /// </summary>
        private class EnvironmentMacroProvider : IMacro
        {
            public EnvironmentMacroProvider()
            {
            }

            public virtual string ExpandEmbeddedMacros(string stringWithEmbeddedMacros)
            {
                return Environment.ExpandEnvironmentVariables(stringWithEmbeddedMacros);
            }

            public virtual string GetMacro(string macroName)
            {
                return Environment.GetEnvironmentVariable(macroName);
            }
        }
    }
}
