/*
 * Lazily creates one factory that lists the two supported print definition types, Query and
 * CadToClip, and maps each to its provider's singleton. A provider is initialized when created;
 * when destroyed it is uninitialized and then closed. Close empties the type list and drops the
 * instance, so the next GetInstance builds a fresh factory.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace PrintOrganizer
{
	internal sealed class IUiDataProviderFactory
	{
		private static IUiDataProviderFactory s_this = null;

		private List<Bentley.MicroStation.Print.PrintDefinitionType> m_providerTypes;

		private IUiDataProviderFactory()
		{
			m_providerTypes = new List<Bentley.MicroStation.Print.PrintDefinitionType>();
			m_providerTypes.Add(Bentley.MicroStation.Print.PrintDefinitionType.Query);
			m_providerTypes.Add(Bentley.MicroStation.Print.PrintDefinitionType.CadToClip);
		}

		public static IUiDataProviderFactory GetInstance()
		{
			if (s_this == null) s_this = new IUiDataProviderFactory();
			return s_this;
		}

		public void Close()
		{
			m_providerTypes.Clear();
			s_this = null;
		}

		public List<Bentley.MicroStation.Print.PrintDefinitionType> ProviderTypes
		{
			get { return m_providerTypes ;}
		}

		public bool IsSupportedType(Bentley.MicroStation.Print.PrintDefinitionType inputType)
		{
			foreach (Bentley.MicroStation.Print.PrintDefinitionType type in m_providerTypes)
			{
				if (type == inputType) return true;
			}

			return false;
		}

		public IUiDataProvider CreateProvider(Bentley.MicroStation.Print.PrintDefinitionType type)
		{
			IUiDataProvider provider = null;

			// An unsupported type returns null and leaves both providers alone; a supported one is
			// initialized on every call, even when the same singleton comes back again.
			if (IsSupportedType(type) == false) return null;

			if (type == Bentley.MicroStation.Print.PrintDefinitionType.CadToClip)
				provider = CadProvider.CadProvider.GetInstance();

			if (type == Bentley.MicroStation.Print.PrintDefinitionType.Query)
				provider = QueryProvider.QueryProvider.GetInstance();

			if (provider != null) provider.Initialize();
			
			return provider;
		}

		public void DestroyProvider(IUiDataProvider provider)
		{
			if (provider == null) return;
			provider.Uninitialize();
			provider.Close();
		}

	}
}
