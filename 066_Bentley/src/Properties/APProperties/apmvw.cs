/*
 * These value types wrap native data. NamedVariable copies a variant, two strings and the flags
 * from another instance through native assignment calls. MSVariantEx resolves a stored GC handle
 * to a DataItemNode and falls back to defaults when the handle has no target. ApmWrapper runs
 * native construction over its own storage.
 */
using System;
using System.Runtime.InteropServices;

using Bentley.Ustn.Relationship;

namespace Bentley.Properties.APProperties
{
	unsafe struct NamedVariable
	{
		public MSVariant Var;
		WString m_display;
		WString m_units;
		public int Flags;

		public void Assign(NamedVariable* other)
		{
			fixed (NamedVariable* self = &this)
			{
				NativeMethods.AssignVariant(&self->Var, &other->Var);
				NativeMethods.AssignString(&self->m_display, &other->m_display);
				NativeMethods.AssignString(&self->m_units, &other->m_units);
			}
			Flags = other->Flags;
		}
	}

	unsafe struct MSVariantEx
	{
		MSVariant m_variant;
		IntPtr m_node;

		DataItemNode Node
		{
			get
			{
				// m_node must hold a value made by GCHandle.ToIntPtr, because FromIntPtr on a zero
				// value throws instead of returning null.
				return (DataItemNode)GCHandle.FromIntPtr(m_node).Target;
			}
		}

		public string GetNodeName()
		{
			DataItemNode node = Node;
			if (node != null && null != node.Name)
			{
				return node.Name;
			}
			return string.Empty;
		}

		public Bentley.Internal.MicroStation.ModelReference GetModelRef()
		{
			DataItemNode node = Node;
			if (node != null)
			{
				return node.ModelRef;
			}
			return Bentley.Internal.MicroStation.ModelReference.Active;
		}

		public bool GetLocalDictionary(GlobalVariableDictionary* gvd)
		{
			DataItemNode node = Node;
			if (node != null)
			{
				return node.GetLocalDictionary(gvd);
			}
			return false;
		}
	}

	unsafe struct ApmWrapper
	{
		APModelingWrapper m_wrapper;

		public ApmWrapper(Bentley.Ustn.Element.ElemHandle* eh)
		{
			m_wrapper = new APModelingWrapper();
			fixed (ApmWrapper* p = &this)
			{
				NativeMethods.ConstructModelingWrapper((APModelingWrapper*)p, eh);
			}
		}
	}
}
