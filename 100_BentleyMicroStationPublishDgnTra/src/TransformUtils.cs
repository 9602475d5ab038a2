using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Repository;

namespace Bentley.MicroStation.PublishDgn.Common
    {
    /// <summary>
    /// Helpers the transformation controls share: messages to the user and the classes that hold instances.
    /// </summary>
    public static class TransformUtils
        {
        /// <summary>Message type of a warning; other types are shown as information.</summary>
        public const int MessageTypeWarning = 10;

        /// <summary>
        /// Shows the message (and its details below it) in a message box; <paramref name="defaultButton"/> 1 makes the
        /// second button the default.
        /// </summary>
        public static DialogResult DisplayMessage (int messageType, string message, string details, int defaultButton)
            {
            string text = string.IsNullOrEmpty (details) ? message : message + "\n\n" + details;
            MessageBoxIcon icon = MessageTypeWarning == messageType ? MessageBoxIcon.Warning : MessageBoxIcon.Information;
            return MessageBox.Show (text, Application.ProductName, MessageBoxButtons.OK, icon, 1 == defaultButton ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1);
            }

        public static DialogResult DisplayMessage (int messageType, string message, int defaultButton)
            {
            return DisplayMessage (messageType, message, null, defaultButton);
            }

        /// <summary>
        /// The classes of the schemas that at least one instance of the connection belongs to; none without a connection.
        /// </summary>
        public static List<IECClass> GetECClassesHavingInstances (RepositoryConnection connection, List<IECSchema> schemas)
            {
            List<IECClass> classes = new List<IECClass> ();
            if (null == connection)
                return classes;
            List<IECClass> searchClasses = new List<IECClass> ();
            foreach (IECSchema schema in schemas)
                searchClasses.AddRange (schema.GetClasses ());
            if (0 == searchClasses.Count)
                return classes;
            using (QueryResults results = PersistenceServiceFactory.GetService ().ExecuteQuery (connection, new ECQuery (searchClasses.ToArray ())))
                foreach (IECInstance instance in results)
                    {
                    IECClass instanceClass = searchClasses.Find (c => ECClassHelper.AreEqual (c, instance.ClassDefinition));
                    if (null != instanceClass && !classes.Contains (instanceClass))
                        classes.Add (instanceClass);
                    }
            return classes;
            }
        }
    }
