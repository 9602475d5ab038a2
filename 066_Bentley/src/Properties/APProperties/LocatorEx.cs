/*
 * Wraps a Locator with a flag and fills it from an element, a persistent path or a transform
 * through native calls, each of which is handed a pointer to the embedded Locator.
 */
using Bentley.Ustn.Relationship;

namespace Bentley.Properties.APProperties
{
	unsafe struct LocatorEx
	{
		Locator m_locator;
		bool m_priActual;

		public Locator* ptr
		{
			get
			{
				fixed(LocatorEx* p = &this)
				{
					return (Locator*)(p);
				}
			}
		}

		public bool init(Bentley.Ustn.Element.ElemHandle* eh)
		{
			bool status = false;
			if (NativeMethods.IsLocatable(eh) &&
				NativeMethods.SupportsPath(eh))
			{
				m_priActual = false;
				// A native status of 0 counts as success, and any other value makes init return
				// false.
				status = (0 == NativeMethods.InitLocatorFromElement(ptr, eh));
			}
			return status;
		}

		public void init(Bentley.Ustn.Element.PersistentElementPath* path)
		{/* NOTE: PersistentElementPath * only (not PersistentSnapPath *) */
			NativeMethods.SetLocatorPath(ptr, path);
			m_priActual = true;
		}

		public void init(transform *trans)
		{
			NativeMethods.SetLocatorTransform(ptr, trans);
			m_priActual = true;
		}
    }
}
