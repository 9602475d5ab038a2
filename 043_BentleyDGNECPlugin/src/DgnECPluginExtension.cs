namespace Bentley.DGNECPlugin
    {
    using System;
    using System.Collections.Generic;
    using Bentley.Internal.MicroStation;

    /// <summary>
    /// An [ECExtension] that adds persistence strategies to each DGN repository connection, and
    /// updates them when references are attached or detached.
    /// </summary>
    public abstract class DgnECPluginExtension
        {
        public virtual string FriendlyName
            {
            get { return GetType ().Name; }
            }

        protected abstract IEnumerable<PersistenceStrategy> GetPersistenceStrategies (DgnRepositoryConnection repositoryConnection);

        /// <summary>
        /// The strategies to add or keep after a reference was attached; none by default.
        /// </summary>
        protected virtual IEnumerable<PersistenceStrategy> GetUpdatedPersistenceStrategiesAfterReferenceAttachedEvent (DgnRepositoryConnection repositoryConnection, ReferenceAttachedEventArgs args)
            {
            return new PersistenceStrategy[0];
            }

        protected virtual IEnumerable<PersistenceStrategy> GetUpdatedPersistenceStrategiesAfterReferenceDetachedEvent (DgnRepositoryConnection repositoryConnection, EventArgs args)
            {
            return new PersistenceStrategy[0];
            }

        protected virtual void OnReferenceDetaching (DgnRepositoryConnection repositoryConnection, ReferenceDetachedEventArgs args)
            {
            }

        internal IEnumerable<PersistenceStrategy> StrategiesFor (DgnRepositoryConnection repositoryConnection)
            {
            return GetPersistenceStrategies (repositoryConnection) ?? new PersistenceStrategy[0];
            }

        internal IEnumerable<PersistenceStrategy> StrategiesAfterAttach (DgnRepositoryConnection repositoryConnection, ReferenceAttachedEventArgs args)
            {
            return GetUpdatedPersistenceStrategiesAfterReferenceAttachedEvent (repositoryConnection, args) ?? new PersistenceStrategy[0];
            }

        internal IEnumerable<PersistenceStrategy> StrategiesAfterDetach (DgnRepositoryConnection repositoryConnection, EventArgs args)
            {
            return GetUpdatedPersistenceStrategiesAfterReferenceDetachedEvent (repositoryConnection, args) ?? new PersistenceStrategy[0];
            }

        internal void Detaching (DgnRepositoryConnection repositoryConnection, ReferenceDetachedEventArgs args)
            {
            OnReferenceDetaching (repositoryConnection, args);
            }
        }

    /// <summary>
    /// A reference attachment: the attached model and its model reference (DgnModelRef*).
    /// </summary>
    public class ReferenceAttachment
        {
        public ReferenceAttachment (ModelReference model)
            {
            Model = model;
            }

        public ModelReference Model { get; private set; }

        public IntPtr DgnModelRefPtr
            {
            get { return Model.Handle; }
            }
        }

    public class ReferenceAttachedEventArgs : EventArgs
        {
        public ReferenceAttachedEventArgs (ReferenceAttachment referenceAttachment)
            {
            ReferenceAttachment = referenceAttachment;
            }

        public ReferenceAttachment ReferenceAttachment { get; private set; }
        }

    public class ReferenceDetachedEventArgs : EventArgs
        {
        public ReferenceDetachedEventArgs (ReferenceAttachment referenceAttachment)
            {
            ReferenceAttachment = referenceAttachment;
            }

        public ReferenceAttachment ReferenceAttachment { get; private set; }
        }
    }
