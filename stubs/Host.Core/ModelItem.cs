// Stand-in for the host program: the directory entry of a model in a design file (its id, name and type).
using System;

namespace Bentley.Internal.MicroStation
{
    public class ModelItem
    {
        private readonly ModelReference m_model;
        private readonly int m_modelID;

        public ModelItem (ModelReference model, int modelID)
        {
            m_model = model;
            m_modelID = modelID;
        }

        public int ModelID
        {
            get { return m_modelID; }
        }

        public string ModelName
        {
            get { return m_model.Name; }
            set { m_model.Name = value; }
        }

        /// <summary>The extended model type: a sheet model is a sheet, every other a normal model.</summary>
        public ModelReference.ModelTypeExtended ModelTypeExtended
        {
            get { return DgnModelType.Sheet == m_model.ModelType ? ModelReference.ModelTypeExtended.Sheet : ModelReference.ModelTypeExtended.Normal; }
        }

        /// <summary>The native design file (DgnFile*) of the model.</summary>
        public IntPtr DgnFile
        {
            get { return m_model.MSDgnFileIntPtr; }
        }

        /// <summary>The native model reference (DgnModelRef*) of the model.</summary>
        public IntPtr DgnModelRef
        {
            get { return m_model.DgnModelRefPtr; }
        }

        /// <summary>Makes the model the active one.</summary>
        public void SetActive (bool inRootFile)
        {
            ModelReference.Active = m_model;
        }
    }
}
