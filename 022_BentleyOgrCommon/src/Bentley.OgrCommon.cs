using System;
using System.Reflection;
using System.IO;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Diagnostics;
using System.Reflection.Emit;
using System.Globalization;
using System.Text;

using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Standards;
using Bentley.General;

namespace Bentley.OgrCommon
    {
    public static class Constants
        {
        public const string PLUGINID = "Bentley.OgrECPlugin";

        public static bool CheckEnv (string envVar)
            {
            String env = Environment.ExpandEnvironmentVariables ("%" + envVar + "%");
            return (env == "true" || env == "1");
            }
        }

    public class LightweightClassFactory
        {
        private IECClass m_ecClass;

        private LightweightClassFactory (IECClass ecClass)
            {
            m_ecClass = ecClass;
            }

        public static LightweightClassFactory ForECClass (IECClass ecClass)
            {
            return new LightweightClassFactory (ecClass);
            }

        public GeneratedLightweightClass Generate ()
            {
            try
                {
                StringBuilder builder = new StringBuilder ();
                string className = m_ecClass.Name;

                GenerateUsing (builder, "System");
                GenerateUsing (builder, "Bentley.OgrCommon");
                GenerateUsing (builder, "Bentley.Geometry.Common");
                GenerateUsing (builder, "Bentley.ECObjects.Lightweight");
                GenerateUsing (builder, "Bentley.ECObjects.Schema");
                GenerateUsing (builder, "Bentley.ECObjects.Instance");

                BeginNamespace (builder, "AutoCodeGenerated");

                GenerateDomainClass (builder, className);
                GenerateLightweightECClass (builder, className);

                EndNamespace (builder);

                var assembly = BuildAssembly (builder.ToString ());
                Type type = assembly.GetType ("AutoCodeGenerated." + className);
                GeneratedLightweightClass lightweightClass = (GeneratedLightweightClass)Activator.CreateInstance (type, className, m_ecClass);

                string geometryName = DGNPersistedGeometry.GetNameOfGeometryProperty (m_ecClass);
                if (null != geometryName)
                    DGNPersistedGeometry.SetNameOfGeometryProperty (lightweightClass, geometryName);

                return lightweightClass;
                }
            catch (Exception ex)
                {
                System.Console.Out.WriteLine (ex.Message);
                return null;
                }
            }

        private void GenerateDomainClass (StringBuilder builder, string className)
            {
            BeginDomainClass (builder, className);

            foreach (ECProperty ecProperty in m_ecClass)
                {
                IECType ecType = ecProperty.Type;
                if (! (ecType is IECPrimitiveType))
                    {
                    throw new Exception ("Cannot convert ECClass \"" + className + "\" to primitive type. ECProperty named \"" + ecProperty.Name + "\" is not a primitive datatype");
                    }
                IECPrimitiveType ecPrimitiveType = (IECPrimitiveType)ecType;
                GenerateProperty (builder, ecProperty.Name, ecPrimitiveType.NativeCLRType);
                }

              EndClass (builder);
            }

        private void GenerateLightweightECClass (StringBuilder builder, string className)
            {
            builder.AppendLine ("    public class " + className + " : GeneratedLightweightClass");
            builder.AppendLine ("        {");
            builder.AppendLine ("        public " + className + " (string className, IECClass ecClass) : base(className, ecClass)");
            builder.AppendLine ("            {");

            foreach (ECProperty ecProperty in m_ecClass)
                {
                IECType ecType = ecProperty.Type;
                if (!(ecType is IECPrimitiveType))
                    {
                    throw new Exception ("Cannot convert ECClass \"" + className + "\" to primitive type. ECProperty named \"" + ecProperty.Name + "\" is not a primitive datatype");
                    }
                IECPrimitiveType ecPrimitiveType = (IECPrimitiveType)ecType;
                GenerateLightweightProperty (builder, ecProperty.Name, ecPrimitiveType.NativeCLRType);
                }

            builder.AppendLine ("            }");
            builder.AppendLine ("");

            string clrClassName = className + "_CLRInstance";
            builder.AppendLine ("        public override IECInstance CreateLightweightInstance ()");
            builder.AppendLine ("            {");
            builder.AppendLine ("            " + clrClassName + " clrInstance = new " + clrClassName + "();");
            builder.AppendLine ("            return base.CreateInstance(clrInstance);");
            builder.AppendLine ("            }");

            EndClass (builder);
            }

        private void GenerateUsing (StringBuilder builder, string namespaceName)
            {
            builder.AppendLine ("using " + namespaceName + ";");
            }

        private void BeginNamespace (StringBuilder builder, string name)
            {
            builder.AppendLine ("namespace " + name);
            builder.AppendLine ("    {");
            builder.AppendLine ("");
            }

        private void BeginDomainClass (StringBuilder builder, string name)
            {
            string clrClassName = name + "_CLRInstance";
            builder.AppendLine ("    public class " + clrClassName);
            builder.AppendLine ("        {");

            builder.AppendLine ("        public " + clrClassName + " ()");
            builder.AppendLine ("            {");
            builder.AppendLine ("            }");
            builder.AppendLine ("");

            GenerateProperty (builder, "Id", typeof (string));
            }

        private void GenerateProperty (StringBuilder builder, string name, Type type)
            {
            string fieldName = "m_" + name;
            builder.AppendLine ("        private " + type.Name + " " + fieldName + ";");

            builder.AppendLine ("        public " + type.Name + " " + name);
            builder.AppendLine ("            {");
        
            builder.AppendLine ("            get { return " + fieldName + "; }");
            builder.AppendLine ("            set { " + fieldName + " = value; }");
        
            builder.AppendLine ("            }");
            builder.AppendLine ("");
            }

        private void GenerateLightweightProperty (StringBuilder builder, string name, Type type)
            {
            switch (type.Name)
                {
                case "String":
                    {
                    GenerateLightweightStringProperty (builder, name);
                    break;
                    }
                case "Boolean":
                    {
                    GenerateLightweightBoolProperty (builder, name);
                    break;
                    }
                case "Int32":
                    {
                    GenerateLightweightInt32Property (builder, name);
                    break;
                    }
                case "Int64":
                    {
                    GenerateLightweightInt64Property (builder, name);
                    break;
                    }
                case "Double":
                    {
                    GenerateLightweightDoubleProperty (builder, name);
                    break;
                    }

                case "DateTime":
                    {
                    GenerateLightweightDateTimeProperty (builder, name);
                    break;
                    }

                case "IGeometry":
                    {
                    GenerateLightweightGeometryProperty (builder, name);
                    break;
                    }
                default:
                    {
                    break;
                    }
                }
            }

        private void GenerateLightweightStringProperty (StringBuilder builder, string name)
            {
            builder.AppendLine ("            // ============================================================================================================");
            builder.AppendLine ("            { // This brace needed to make sure our vars have VERY local scope");
            builder.AppendLine ("            LightweightProperty lwStringProperty = new LightweightProperty");
            builder.AppendLine ("                (");
            builder.AppendLine ("                \"" + name + "\",");
            builder.AppendLine ("                new LightweightStringType");
            GenerateLightweightPropertyConstructorArguments (builder, name, "string");
            builder.AppendLine ("            this.Add (lwStringProperty);");
            builder.AppendLine ("            }");
            }

        private void GenerateLightweightBoolProperty (StringBuilder builder, string name)
            {
            builder.AppendLine ("            // ============================================================================================================");
            builder.AppendLine ("            { // This brace needed to make sure our vars have VERY local scope");
            builder.AppendLine ("            LightweightProperty lwBooleanProperty = new LightweightProperty");
            builder.AppendLine ("                (");
            builder.AppendLine ("                \"" + name + "\",");
            builder.AppendLine ("                new LightweightBooleanType");
            GenerateLightweightPropertyConstructorArguments (builder, name, "bool");
            builder.AppendLine ("            this.Add (lwBooleanProperty);");
            builder.AppendLine ("            }");
            }

        private void GenerateLightweightInt32Property (StringBuilder builder, string name)
            {
            builder.AppendLine ("            // ============================================================================================================");
            builder.AppendLine ("            { // This brace needed to make sure our vars have VERY local scope");
            builder.AppendLine ("            LightweightProperty lwInt32Property = new LightweightProperty");
            builder.AppendLine ("                (");
            builder.AppendLine ("                \"" + name + "\",");
            builder.AppendLine ("                new LightweightInt32Type");
            GenerateLightweightPropertyConstructorArguments (builder, name, "int");
            builder.AppendLine ("            this.Add (lwInt32Property);");
            builder.AppendLine ("            }");
            }

        private void GenerateLightweightInt64Property (StringBuilder builder, string name)
            {
            builder.AppendLine ("            // ============================================================================================================");
            builder.AppendLine ("            { // This brace needed to make sure our vars have VERY local scope");
            builder.AppendLine ("            LightweightProperty lwInt64Property = new LightweightProperty");
            builder.AppendLine ("                (");
            builder.AppendLine ("                \"" + name + "\",");
            builder.AppendLine ("                new LightweightInt64Type");
            GenerateLightweightPropertyConstructorArguments (builder, name, "long");
            builder.AppendLine ("            this.Add (lwInt64Property);");
            builder.AppendLine ("            }");
            }

        private void GenerateLightweightDoubleProperty (StringBuilder builder, string name)
            {
            builder.AppendLine ("            // ============================================================================================================");
            builder.AppendLine ("            { // This brace needed to make sure our vars have VERY local scope");
            builder.AppendLine ("            LightweightProperty lwDoubleProperty = new LightweightProperty");
            builder.AppendLine ("                (");
            builder.AppendLine ("                \"" + name + "\",");
            builder.AppendLine ("                new LightweightDoubleType");
            GenerateLightweightPropertyConstructorArguments (builder, name, "double");
            builder.AppendLine ("            this.Add (lwDoubleProperty);");
            builder.AppendLine ("            }");
            }

        private void GenerateLightweightDateTimeProperty (StringBuilder builder, string name)
            {
            builder.AppendLine ("            // ============================================================================================================");
            builder.AppendLine ("            { // This brace needed to make sure our vars have VERY local scope");
            builder.AppendLine ("            LightweightProperty lwDateTimeProperty = new LightweightProperty");
            builder.AppendLine ("                (");
            builder.AppendLine ("                \"" + name + "\",");
            builder.AppendLine ("                new LightweightDateTimeType");
            builder.AppendLine ("                    (");
            builder.AppendLine ("                    delegate (out DateTime dateTime, object instanceData, object extendedPropertyData, int arrayIndex, IECPropertyValue propVal)");
            builder.AppendLine ("                        {");
            builder.AppendLine ("                        dateTime = ((" + m_ecClass.Name + "_CLRInstance)instanceData)." + name + ";");
            builder.AppendLine ("                        },");
            builder.AppendLine ("                    delegate (object instanceData, object extendedPropertyData, int arrayIndex, IECPropertyValue propVal, ref DateTime value)");
            builder.AppendLine ("                        {");
            builder.AppendLine ("                        ((" + m_ecClass.Name + "_CLRInstance)instanceData)." + name + " = value;");
            builder.AppendLine ("                        }),");
            builder.AppendLine ("                \"" + name + "\"");
            builder.AppendLine ("                );");
            builder.AppendLine ("            this.Add (lwDateTimeProperty);");
            builder.AppendLine ("            }");
            }

        private void GenerateLightweightGeometryProperty (StringBuilder builder, string name)
            {
            builder.AppendLine ("            // ============================================================================================================");
            builder.AppendLine ("            { // This brace needed to make sure our vars have VERY local scope");
            builder.AppendLine ("            LightweightGeometryType lwGeomType;");
            builder.AppendLine ("            LightweightProperty lwGeometryProperty = new LightweightProperty");
            builder.AppendLine ("                (");
            builder.AppendLine ("                \"" + name + "\",");
            builder.AppendLine ("                lwGeomType = new LightweightGeometryType");
            GenerateLightweightPropertyConstructorArguments (builder, name, "IGeometry");

            builder.AppendLine ("            lwGeomType.IsNullDelegate = ");
            builder.AppendLine ("                 delegate (object instanceData, object extendedPropertyData, int arrayIndex, IECPropertyValue propVal)");
            builder.AppendLine ("                     {");
            builder.AppendLine ("                     if (((" + m_ecClass.Name + "_CLRInstance)instanceData)." + name + " == null)");
            builder.AppendLine ("                         return LWIsNullReturnValue.IsNullCanSet;");
            builder.AppendLine ("                     return LWIsNullReturnValue.NotNull;");
            builder.AppendLine ("                     };");
            builder.AppendLine ("            this.Add (lwGeometryProperty);");

            builder.AppendLine ("            }");
            }

        private void GenerateLightweightPropertyConstructorArguments (StringBuilder builder, string name, string datatype)
            {
            builder.AppendLine ("                    (");
            builder.AppendLine ("                    delegate (object instanceData, object extendedPropertyData, int arrayIndex, IECPropertyValue propVal)");
            builder.AppendLine ("                        {");
            builder.AppendLine ("                        return ((" + m_ecClass.Name + "_CLRInstance)instanceData)." + name + ";");
            builder.AppendLine ("                        },");
            builder.AppendLine ("                    delegate (object instanceData, object extendedPropertyData, int arrayIndex, IECPropertyValue propVal, " + datatype + " value)");
            builder.AppendLine ("                        {");
            builder.AppendLine ("                        ((" + m_ecClass.Name + "_CLRInstance)instanceData)." + name + " = value;");
            builder.AppendLine ("                        }),");
            builder.AppendLine ("                \"" + name + "\"");
            builder.AppendLine ("                );");
            }

        private void EndClass (StringBuilder builder)
            {
            builder.AppendLine ("        }");
            builder.AppendLine ("");
            }

        private void EndNamespace (StringBuilder builder)
            {
            builder.AppendLine ("    }");
            }

        private Assembly BuildAssembly (string code)
            {
            var codeProvider = new CSharpCodeProvider ();
            var parameters = new CompilerParameters
                {
                GenerateExecutable = false,
                GenerateInMemory = true
                };

            // Add references to assemblies (need to compile)
            string fileName = FileUtilities.FilePathOfAssembly (Assembly.GetExecutingAssembly());
            parameters.ReferencedAssemblies.Add (fileName);

            // We exepct Bentley.Geometry.Common.1.0.dll just to be in the directory of the currently loaded assembly, but
            // that makes us get its path at runtime. So we look there first, but if not then we
            // add "ECFramework" as the directory and try again.
            string dirOfAssembly = Path.GetDirectoryName(fileName);
            string fullPathOfGeometryCommon = Path.Combine(dirOfAssembly, "Bentley.Geometry.Common.1.0.dll");
            if (!File.Exists (fullPathOfGeometryCommon))
                {
                dirOfAssembly = Path.Combine(dirOfAssembly, "ECFramework");
                fullPathOfGeometryCommon = Path.Combine(dirOfAssembly, "Bentley.Geometry.Common.1.0.dll");
                }
            parameters.ReferencedAssemblies.Add (fullPathOfGeometryCommon);

            parameters.ReferencedAssemblies.Add (Path.Combine(dirOfAssembly, "Bentley.Platform.dll"));
            parameters.ReferencedAssemblies.Add (Path.Combine (dirOfAssembly, "Bentley.ECObjects.2.0.dll"));

            CompilerResults results = codeProvider.CompileAssemblyFromSource (parameters, new String[] { code });

            if (results.Errors.HasErrors)
                {
                StringBuilder errs = new StringBuilder ("Compiler Errors :\r\n");
                foreach (CompilerError error in results.Errors)
                    {
                    errs.AppendFormat ("\nLine {0},{1}\t: {2}",
                         error.Line, error.Column, error.ErrorText);
                    int startOfError = 0;
                    for (int iLine = 0; iLine < error.Line - 1; iLine++)
                        {
                        startOfError = code.IndexOf ('\n', startOfError) + 1;
                        }
                    int endOfError = code.IndexOf ('\n', startOfError);
                    if (endOfError < 0)
                        endOfError = code.Length;
                    string errorLine = code.Substring (startOfError, endOfError - startOfError);
                    errs.AppendLine (errorLine);
                    errs.AppendLine ("");
                    }
                throw new Exception (errs.ToString());
                }

            return results.CompiledAssembly;
            }
        }

    [GeneratedCode ("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"),
    DebuggerNonUserCode()]
    public class LocalizedStrings
        {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        public LocalizedStrings()
            {
            }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
            {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Bentley.OgrCommon.LocalizedStrings", typeof(LocalizedStrings).Assembly);
                    resourceMan = temp;
                    }
                return resourceMan;
                }
            }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
            {
            get {
                return resourceCulture;
                }
            set {
                resourceCulture = value;
                }
            }
        
        public static string ConnectionIsAlreadyOpened
            {
            get {
                return ResourceManager.GetString("ConnectionIsAlreadyOpened", resourceCulture);
                }
            }

        public static string OgrSessionIsNotRegistered
            {
            get {
                return ResourceManager.GetString("OgrSessionIsNotRegistered", resourceCulture);
                }
            }

        public static string QueryEngineExpectsSomeECQueryToProcess
            {
            get {
                return ResourceManager.GetString("QueryEngineExpectsSomeECQueryToProcess", resourceCulture);
                }
            }

        public static string QueryEngineNeedsAnInstanceOfOgrSession
            {
            get {
                return ResourceManager.GetString("QueryEngineNeedsAnInstanceOfOgrSession", resourceCulture);
                }
            }

        public static string DirectSelectingOfRelationshipsIsCurrentlyNotSupportedByOgrECPlugin
            {
            get {
                return ResourceManager.GetString("DirectSelectingOfRelationshipsIsCurrentlyNotSupportedByOgrECPlugin", resourceCulture);
                }
            }

        public static string DivisionToChunksWorksImproperly
            {
            get {
                return ResourceManager.GetString("DivisionToChunksWorksImproperly", resourceCulture);
                }
            }
        
        public static string LayerDoesNotSupportRandomReading
            {
            get {
                return ResourceManager.GetString("LayerDoesNotSupportRandomReading", resourceCulture);
                }
            }
        
        public static string StructureOfQueryNotSupported
            {
            get {
                return ResourceManager.GetString("StructureOfQueryNotSupported", resourceCulture);
                }
            }

        public static string OgrFileFilter
            {
            get {return ResourceManager.GetString ("OgrFileFilter", resourceCulture);}
            }
        }
    }
