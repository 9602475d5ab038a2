namespace Bentley.Rules
{
    using System;
    using System.Resources;
    using System.Reflection;
    using System.IO;
    using System.IO.Compression;

    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.XML;
    using Bentley.Exceptions;
using static Bentley.ECObjects.Instance.ECObjectsException;

    /// <summary>
    /// Provides the rules schema and its classes.
    /// </summary>
    public static class RuleClasses
    {
        /// <summary>
        /// Chunk size requested from the decompressor on each read.
        /// </summary>
        private const int BUFFERED_READ_SIZE = 1000;

        /// <summary>
        /// One lock guards the schema and every cached class, so all lazy loads are serialised.
        /// </summary>
        static private object s_lock = new object();
        
        static private IECSchema s_rulesSchema = null;
        
        static private IECClass s_ruleClass = null;
        static private IECClass s_ruleSetClass = null;

        static private IECClass s_ruleConditionStatementClass = null;
        static private IECClass s_ruleConditionGroupClass = null;
        
        static private IECClass s_ruleActionStatementClass = null;
        static private IECClass s_ruleActionGroupClass = null;

        static private IECClass s_codeReplacementStatementClass = null;
        static private IECClass s_replacementLocatorContext = null;

        /// <summary>
        /// Gets the rule class.
        /// </summary>
        /// <value>A IECClass based on the rules schema.</value>
        static public IECClass Rule
        {
            // Double-checked lazy load. The outer check avoids taking the lock once the class is
            // cached, and the inner check stops two threads that both passed the outer check from
            // loading it twice. If the schema has no class of this name, the field stays null and
            // the lookup is repeated on each access.
            get
            {
                if (null == s_ruleClass)
                {
                    lock (s_lock)
                    {
                        if (null == s_ruleClass)
                        {
                            // RuleSchema takes the same lock again from within this one, which
                            // works because the monitor is reentrant on the same thread.
                            s_ruleClass = RuleSchema()["Rule"];
                        }
                    }
                }
                return s_ruleClass;
            }
        }

        /// <summary>
        /// Gets the rule set class.
        /// </summary>
        /// <value>A IECClass based on the rules schema.</value>
        static public IECClass RuleSet
        {
            get
            {
                if (null == s_ruleSetClass)
                {
                    lock (s_lock)
                    {
                        if (null == s_ruleSetClass)
                        {
                            s_ruleSetClass = RuleSchema()["RuleSet"];
                        }
                    }
                }
                return s_ruleSetClass;
            }
        }

        /// <summary>
        /// Gets the rule condition statement class.
        /// </summary>
        /// <value>A IECClass based on the rules schema.</value>
        static public IECClass RuleConditionStatement
        {
            get
            {
                if (null == s_ruleConditionStatementClass)
                {
                    lock (s_lock)
                    {
                        if (null == s_ruleConditionStatementClass)
                        {
                            s_ruleConditionStatementClass = RuleSchema()["RuleConditionStatement"];
                        }
                    }
                }
                return s_ruleConditionStatementClass;
            }
        }

        /// <summary>
        /// Gets the rule condition group class.
        /// </summary>
        /// <value>A IECClass based on the rules schema.</value>
        static public IECClass RuleConditionGroup
        {
            get
            {
                if (null == s_ruleConditionGroupClass)
                {
                    lock (s_lock)
                    {
                        if (null == s_ruleConditionGroupClass)
                        {
                            s_ruleConditionGroupClass = RuleSchema()["RuleConditionGroup"];
                        }
                    }
                }
                return s_ruleConditionGroupClass;
            }
        }

        /// <summary>
        /// Gets the rule action statement class.
        /// </summary>
        /// <value>A IECClass based on the rules schema.</value>
        static public IECClass RuleActionStatement
        {
            get
            {
                if (null == s_ruleActionStatementClass)
                {
                    lock (s_lock)
                    {
                        if (null == s_ruleActionStatementClass)
                        {
                            s_ruleActionStatementClass = RuleSchema()["RuleActionStatement"];
                        }
                    }
                }
                return s_ruleActionStatementClass;
            }
        }

        /// <summary>
        /// Gets the rule action group class.
        /// </summary>
        /// <value>A IECClass based on the rules schema.</value>
        static public IECClass RuleActionGroup
        {
            get
            {
                if (null == s_ruleActionGroupClass)
                {
                    lock (s_lock)
                    {
                        if (null == s_ruleActionGroupClass)
                        {
                            s_ruleActionGroupClass = RuleSchema()["RuleActionGroup"];
                        }
                    }
                }
                return s_ruleActionGroupClass;
            }
        }

        /// <summary>
        /// Gets the code replacement statement class.
        /// </summary>
        /// <value>A IECClass based on the rules schema.</value>
        static public IECClass CodeReplacementStatement
        {
            get
            {
                if (null == s_codeReplacementStatementClass)
                {
                    lock (s_lock)
                    {
                        if (null == s_codeReplacementStatementClass)
                        {
                            s_codeReplacementStatementClass = RuleSchema()["CodeReplacementStatement"];
                        }
                    }
                }
                return s_codeReplacementStatementClass;
            }
        }

        /// <summary>
        /// Gets the replacement locator context class.
        /// </summary>
        /// <value>A IECClass based on the rules schema.</value>
        static internal IECClass ReplacementLocatorContext
        {
            get
            {
                if (null == s_replacementLocatorContext)
                {
                    lock (s_lock)
                    {
                        if (null == s_replacementLocatorContext)
                        {
                            s_replacementLocatorContext = RuleSchema()["ReplacementLocatorContext"];
                        }
                    }
                }
                return s_replacementLocatorContext;
            }
        }
        
        /// <summary>
        /// Gets the rule schema.
        /// </summary>
        /// <returns>The rules schema.</returns>
        static public IECSchema RuleSchema()
        {
            if (null == s_rulesSchema)
            {
                lock (s_lock)
                {
                    if (null == s_rulesSchema)
                    {
                        // The name must match the embedded resource name exactly, including its
                        // default namespace prefix, or the load fails with SchemaNotFound.
                        string resourceName = @"ECRules.01.00.ecschema.xml.Deflate";
                        Assembly thisAssembly = Assembly.GetExecutingAssembly();
                        using (Stream resourceStream = thisAssembly.GetManifestResourceStream(resourceName))
                        {
                            if( null == resourceStream )
                            {
                                throw ThrowingPolicy.Apply(new SchemaNotFound( string.Format("Could not find expected resource {0} in the loaded Assembly: {1}\\{2}, Assemblies original location: {3}\\{4}", resourceName, thisAssembly.Location, thisAssembly.GetName(), thisAssembly.CodeBase, thisAssembly.GetName() )));
                            }
                            // Decompresses fully into memory before parsing, so the reader gets a
                            // complete stream.
                            using (MemoryStream memoryStream = DecompressStream(resourceStream))
                            {
                                using (ECSchemaXmlStreamReader xmlReader = new ECSchemaXmlStreamReader(memoryStream))
                                {
                                    s_rulesSchema = xmlReader.Deserialize();
                                }
                            }
                        }
                        if (null == s_rulesSchema)
                        {
                            throw ThrowingPolicy.Apply(new SchemaNotFound( resourceName ));
                        }
                    }
                }
            }
            return s_rulesSchema;
        }

        /// <summary>
        /// Inflates the stream into a growing array. Each read asks for 1000 bytes at the current
        /// offset. The array starts at 10000 bytes and doubles whenever fewer than 1000 bytes remain
        /// after the offset, so the next read always fits. Reading stops at the first read that
        /// returns no bytes, which marks the end of the data. The result wraps the array without
        /// copying it, limited to the total bytes read. The DeflateStream is not disposed here; the
        /// caller's using block closes the source stream.
        /// </summary>
        static internal MemoryStream DecompressStream(Stream stream)
        {
            DeflateStream deflateStream = new DeflateStream(stream, CompressionMode.Decompress);
            int size = 10000;
            byte[] buffer = new byte[size];
            int offset = 0;
            int totalRead = 0;
            while (true)
            {
                int read = deflateStream.Read(buffer, offset, BUFFERED_READ_SIZE);
                totalRead += read;
                if (read == 0)
                {
                    break;
                }
                offset += read;
                if (offset + BUFFERED_READ_SIZE > size)
                {
                    byte[] newBuffer = new byte[size * 2];
                    // Copies the whole old array, which holds every byte read so far before the
                    // offset.
                    System.Array.Copy(buffer, newBuffer, buffer.Length);
                    buffer = newBuffer;
                    size *= 2;
                }
            }
            MemoryStream memoryStream = new MemoryStream(buffer, 0, totalRead);
            return memoryStream;
        }
    }
}
