using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Text;
using Bentley;
using Microsoft.Win32;
using Xunit;
using Action = Bentley.Action;

namespace OpenDocumentsTests
{
    public abstract class RecordingExtension : IOpenDocumentsExtension
    {
        public static readonly List<string> Calls = new List<string>();
        protected abstract bool Suppress { get; }

        public void OnBeforeDialogDisplay(string location, string seedLocation, Action action, out bool suppressDialog)
        {
            Calls.Add(GetType().Name);
            suppressDialog = Suppress;
        }

        public void OnDialogDisplay(ApplicationSelectForm applSelectForm, string location, string seedLoction, Action action) { }
        public void OnDialogCancel(ApplicationSelectForm applSelectForm, string location, string seedLocation, Action action, out bool suppressCancel) { suppressCancel = false; }
        public void OnDialogOK(ApplicationSelectForm applSelectForm, string location, string seedLocation, Action action, out bool suppressOK) { suppressOK = false; }
        public StringBuilder OnBuildCommandLine(ApplicationSelectForm applSelectForm, string location, string seedLocation, Action action, StringBuilder commandLine, Hashtable extEnvironmentVarList) { return commandLine; }
    }

    public class Passing : RecordingExtension { protected override bool Suppress { get { return false; } } }
    public class Suppressing : RecordingExtension { protected override bool Suppress { get { return true; } } }

    public class ServiceTests
    {
        private const string Extensions = "SOFTWARE\\Bentley\\OpenDocuments\\Extensions";

        private static void Register(string name, Type type, string priority)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Extensions + "\\" + name))
            {
                key.SetValue("AssemblyPath", type.Assembly.Location);
                key.SetValue("ClassName", type.FullName);
                key.SetValue("Priority", priority);
            }
        }

        [Fact]
        public void Extensions_RunInPriorityOrderUntilOneSuppresses()
        {
            Registry.LocalMachine.DeleteSubKeyTree(Extensions, false);
            Register("A", typeof(Passing), "10");
            Register("B", typeof(Suppressing), "2");
            Register("C", typeof(Passing), "1");
            RecordingExtension.Calls.Clear();
            bool suppressed;

            new ExtensionService().OnBeforeDialogDisplay("http://h/a.dgn", "", Action.Edit, out suppressed);

            Registry.LocalMachine.DeleteSubKeyTree(Extensions, false);
            Assert.True(suppressed);
            Assert.Equal(new[] { "Passing", "Suppressing" }, RecordingExtension.Calls);
        }

        [Fact]
        public void ApplySettings_TakesTheTimeoutInSeconds()
        {
            Environment.SetEnvironmentVariable("SPHttpTimeout", " 90 ");
            Type configuration = typeof(OpenDocuments).Assembly.GetType("Bentley.ECOM.SharePointPlugin.WebRequestConfiguration");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1/");
            ICredentials credentials = new NetworkCredential("u", "p");

            configuration.GetMethod("ApplySettings", new[] { typeof(HttpWebRequest), typeof(string), typeof(ICredentials) })
                .Invoke(null, new object[] { request, "group", credentials });

            Assert.Equal(90000, request.Timeout);
            Assert.Equal("group", request.ConnectionGroupName);
            Assert.Same(credentials, request.Credentials);
            Assert.True(request.PreAuthenticate);
        }
    }
}
