using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Bentley.ECObjects.Schema;
using Bentley.Collections;
using Bentley.EC.Persistence;

namespace PublishDgn.Interfaces.Transformation
    {
    /// <summary>
    /// This class accumulates all the instances containing the the list of source and evoved 
    /// schemas to be passed as parameters to the mapSchemas activity.
    /// </summary>
    public class ParametersForMapSchemaTransformation
        {
        public IECSchema sourceSchema;
        public IECSchema evolvedSchema;
        public List<IECSchema> sourceSupplementalSchemasList;
        public List<IECSchema> evolvedSupplementalSchemasList;

        /// <summary>
        /// The lists are stored by reference, not copied, so changes the caller makes to them
        /// afterwards are seen through this object. Null arguments are stored as given.
        /// </summary>
        public ParametersForMapSchemaTransformation(IECSchema _sourceSchema, IECSchema _evolvedSchema, List<IECSchema> _sourceSupplementalSchemasList, List<IECSchema> _evolvedSupplementalSchemasList)
            {
            sourceSchema = _sourceSchema;
            evolvedSchema = _evolvedSchema;
            sourceSupplementalSchemasList = _sourceSupplementalSchemasList;
            evolvedSupplementalSchemasList = _evolvedSupplementalSchemasList;
            }
        } ;

    /// <summary>
    /// This class accumulates all the contents of the list of all iModels from which 
    /// biscore and other schemas are to be merged.
    /// </summary>
    public class ParametersForMergerSchemasTransformation
        {
        public List<string> InputIModelsList;
        public List<string> OutputIModelsList;

        public ParametersForMergerSchemasTransformation(string[] _inputIModels, string[] _outputIModels)
            {
            // Copies the arrays, so later changes to the caller's arrays do not show up here. A
            // null array throws ArgumentNullException, while an empty array gives an empty list.
            InputIModelsList = new List<string>(_inputIModels);
            OutputIModelsList = new List<string>(_outputIModels);
            }
        } ;

/// <summary>
/// This the  delegate that is used for providing progress data in ProgressEvent.
/// </summary>
/// <param name="data"> string the event-10digit that states the progress made.</param>
/// <param name="displayMessage"> string a human readable message to be displayed</param>  
    public delegate void ProgressDelegate(string data,string displayMessage);

    /// <summary>
    /// Singleton class that provides progress events .This is used by the host app that
    /// runs the transformation code.The event is MULTICAST as clients (host app) may or may not wish to listen
    /// to these events.
    /// </summary>
    public class ProgressNotifier
        {
        /// <summary>
        /// Stays null until the first subscriber is added, and becomes null again once every
        /// handler is removed, so TriggerEvent then does nothing.
        /// </summary>
        ProgressDelegate my_EventHandler;
        /// <summary>
        /// Holds the one shared instance, so every host listens to and raises events on the same
        /// object.
        /// </summary>
        static ProgressNotifier s_progressNotifier;  
        //Singleton class.So Object must be instantiated only via GetInstance.
        private ProgressNotifier()
            {
            }

        /// <summary>
        /// This is the MULTICAST EVENT to which interested clients can subscribe to retrieve
        /// transformation progress data.
        /// </summary>
        public event ProgressDelegate ProgressEvent
            {
            // Synchronized on an instance accessor locks on this object, so concurrent adds and
            // removes cannot lose a handler when they rebuild the multicast chain.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
                {
                my_EventHandler += value;
                }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
                {
                my_EventHandler -= value;
                }
            }

        /// <summary>
        /// Used to obtain the shared singular instance
        /// </summary>
        /// <returns>The shared ProgressNotifier instance.</returns>
        public static ProgressNotifier GetInstance()
            {
            // The null check and assignment are not synchronized, so two threads calling this at
            // once on first use may each create an instance; subscribers added to the one that is
            // then replaced would stop receiving events.
            if (s_progressNotifier == null)
                {
                s_progressNotifier = new ProgressNotifier();
                }
            return s_progressNotifier;
            }

        /// <summary>
        /// This function triggers the MULTICAST event carrying the event-data specifying teh kind of progress.
        /// and also a displaymessage that can be directly displayed in a UI to show the users human readable 
        /// state information as to what the transformation is doing at the given moment in time.
        /// </summary>
        /// <param name="data"></param>
        public void TriggerEvent(string data,string displayMessage)
            {
            //Execute all the methods in EventHandler if it is not null
            if (my_EventHandler != null)
                {
                // Handlers run in order on the caller's thread, and an exception thrown by one
                // stops the later ones and reaches the caller of TriggerEvent. The read of the
                // field is not taken under the accessor lock.
                my_EventHandler(data,displayMessage);
                }

            }
        }

/// <summary>
/// HostApplicatio and XMLNfrastructure are two applications that call the transformation code as a DLL.
/// Both these Applications need a way to know the contents of the source,evolved and supplemental schema lists.For this 
/// purpose we use the public function SaveTransformsAsXAML in this interface.This interface is used by the dll 
/// PublishDgn.Interfaces.Implementation. This means the implementation of the function SaveTransformsAsXAML is
/// in the transformation code (DLL).The HostApplication and XMLInfrastructure will call this function
/// thereby interacting with the Transformation DLL OMM.
/// </summary>
            public interface IWorkFlowHelperInterface
            {
            /// <summary>
            /// Returns an error id.
            /// </summary>
            string ExecuteXaml(string xamlPath, IExtendedParameters extendedData); //return error id 

            /// <summary>
            /// This function saves the following three lists of contents to versionInitialization.XAML file.
            /// in source,evolved and supplemental lists.
            /// </summary>
            /// <param name="MapSchemaTransformationList"></param>
            /// <param name="mergeSchemasTransformationInstance"></param>
            /// <param name="xamlFilePath"></param>
            void SaveTransformsAsXAML(List<ParametersForMapSchemaTransformation> MapSchemaTransformationList, ParametersForMergerSchemasTransformation mergeSchemasTransformationInstance, string [] inputIModels,string[] outputIModels, string xamlFilePath);
            } 
}
