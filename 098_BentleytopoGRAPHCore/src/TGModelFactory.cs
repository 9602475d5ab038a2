/*
 * Creates topoGRAPH design, project-data and sheet models, each kind through three overloads that
 * differ only in how the seed model is given. Each overload passes its work to the matching
 * Internal method. A ModelReference seed is unwrapped to its DgnModelRefPtr, and with no seed at
 * all GetDefaultModel(false) supplies one.
 */
using Bentley.Internal.MicroStation;
using Bentley.Ustn;

namespace Bentley.topoGRAPH.Core
{
	internal partial class TGModelFactory : ITGModelFactory
	{
		public TGModelFactory()
		{
		}

		public virtual unsafe ITGDesignModel NewDesignModel(string name, DgnModelRef* seedModel)
		{
			return NewDesignModelInternal(name, seedModel);
		}

		/// <summary>
		/// seedModel must not be null, because its DgnModelRefPtr is read before the call and a
		/// null reference throws NullReferenceException.
		/// </summary>
		public virtual unsafe ITGDesignModel NewDesignModel(string name, ModelReference seedModel)
		{
			return NewDesignModelInternal(name, (DgnModelRef*)seedModel.DgnModelRefPtr);
		}

		/// <summary>
		/// Each seedless overload passes false to GetDefaultModel and forwards the result
		/// unchanged.
		/// </summary>
		public virtual unsafe ITGDesignModel NewDesignModel(string name)
		{
			return NewDesignModelInternal(name, GetDefaultModel(false));
		}

		public virtual unsafe ITGProjectDataModel NewProjectDataModel(string name, DgnModelRef* seedModel)
		{
			return NewProjectDataModelInternal(name, seedModel);
		}

		public virtual unsafe ITGProjectDataModel NewProjectDataModel(string name, ModelReference seedModel)
		{
			return NewProjectDataModelInternal(name, (DgnModelRef*)seedModel.DgnModelRefPtr);
		}

		public virtual unsafe ITGProjectDataModel NewProjectDataModel(string name)
		{
			return NewProjectDataModelInternal(name, GetDefaultModel(false));
		}

		public virtual unsafe ITGSheetModel NewSheetModel(string name, DgnModelRef* seedModel)
		{
			return NewSheetModelInternal(name, seedModel);
		}

		public virtual unsafe ITGSheetModel NewSheetModel(string name, ModelReference seedModel)
		{
			return NewSheetModelInternal(name, (DgnModelRef*)seedModel.DgnModelRefPtr);
		}

		public virtual unsafe ITGSheetModel NewSheetModel(string name)
		{
			return NewSheetModelInternal(name, GetDefaultModel(false));
		}
	}
}
