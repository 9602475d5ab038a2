/*
 * Lazily builds one manager that, on construction, asks the factory for a provider of each
 * supported type. It records each provider with its type and startup info. From that startup info
 * it then derives a merged, Id-ordered column list and a file-dialog filter, both fixed for the
 * manager's lifetime. Provider lookups go by print definition type, directly, through a print
 * definition, or through the print set factory that accepts a source file. Close destroys the
 * providers and closes the factory, then clears the instance, so a later GetInstance reloads
 * everything.
 */
using System;
using Bentley.Print;
using System.Text;
using System.Windows.Forms;
using Bentley.MicroStation.Print;
using System.Collections.Generic;

namespace PrintOrganizer
{
	internal sealed class ProviderManager
	{
		private static ProviderManager  s_this = null;

		private IUiDataProviderFactory		m_providerFactory;
		private List<ProviderInfo>			m_providerInfoList; //each entry is ProviderInfo struct
		private List<ColumnInfo>			m_allColumnsList;
		private string						m_addFilesFilter;

		private ProviderManager()
		{
			m_providerFactory = IUiDataProviderFactory.GetInstance();
			
			m_providerInfoList = new List<ProviderInfo>();
			m_allColumnsList = new List<ColumnInfo>();

			m_addFilesFilter = string.Empty;

			LoadProviders();
		}

		public static ProviderManager GetInstance()
		{
			if (s_this == null) s_this = new ProviderManager();
			return s_this;
		}

		public void Close()
		{
			if (m_providerInfoList != null) UnloadProviders();
			m_providerFactory.Close();
			s_this = null;
		}

		private bool LoadProviders()
		{
			IUiDataProvider provider;
			ProviderInfo providerInfo;

			foreach (PrintDefinitionType type in m_providerFactory.ProviderTypes)
			{
				provider = m_providerFactory.CreateProvider(type);

				if (provider != null)
				{
					providerInfo = new ProviderInfo();
					providerInfo.m_type = type;
					providerInfo.m_provider = provider;
					providerInfo.m_startupInfo = provider.GetStartupInfo();

					m_providerInfoList.Add(providerInfo);
				}

			}

			CreateAllColumnsList();
			CreateAddFilesFilter();

			// The result reports whether at least one provider loaded, but the constructor does
			// not use it.
			if (m_providerInfoList.Count > 0) return true;
			return false;
		}

		private void UnloadProviders()
		{
			if (m_providerInfoList == null) return;
		
			foreach (ProviderInfo provInfo in m_providerInfoList)
			{
				m_providerFactory.DestroyProvider(provInfo.m_provider);
			}

			m_providerInfoList.Clear();
		}

		public IUiDataProvider GetProvider(PrintDefinitionType type)
		{
			foreach (ProviderInfo provInfo in m_providerInfoList)
			{
				if (provInfo.m_type == type) return provInfo.m_provider;
			}

			return null;
		}

		public IUiDataProvider GetProvider(IPrintDefinition psPrintDef)
		{
			if (psPrintDef == null) return null;
			return GetProvider(psPrintDef.PrintDefinitionType);
		}

		public IUiDataProvider GetProviderForSourceFspec(IPrintSet printSet, FileSpec sourceFspec)
		{
			if (printSet == null || sourceFspec == null) return null;

			IPrintDefinitionFactory[]  pdFactories = printSet.PrintDefinitionFactories;

			// The first factory in the print set's array that accepts the file decides the type;
			// later ones are not asked, and a type with no loaded provider yields null.
			for (int index = 0; index < pdFactories.Length; index++)
			{
				if (pdFactories[index].CanCreateFromSourceFspec(printSet, sourceFspec) == true)
					return GetProvider(pdFactories[index].PrintDefinitionType);
			}

			return null;
		}

		/// <summary>
		/// Keeps the list ordered by Id: the column goes before the first entry with a strictly
		/// larger Id, or at the end. For example, Ids 1, 2, 5 and a new 3 give 1, 2, 3, 5.
		/// </summary>
		private void InsertColumnInList(List<ColumnInfo> columnList, ColumnInfo column)
		{
			if (columnList == null || column == null) return;

			if (columnList.Count == 0)
			{
				columnList.Add(column);
				return;
			}

			bool inserted = false;
			for (int index = 0; index < columnList.Count && !inserted; index++)
			{
				if (column.Id < columnList[index].Id)
				{
					columnList.Insert(index, column);
					inserted = true;
				}
			}

			if (!inserted) columnList.Add(column);
		}

		private bool IsColumnInList(List<ColumnInfo> columnList, ColumnInfo column)
		{
			if (columnList == null || column == null) return false;

			foreach (ColumnInfo columnInfo in columnList)
			{
				if (columnInfo.Id == column.Id) return true;
			}

			return false;
		}

		private void CreateAllColumnsList()
		{
			ColumnInfo staticColumn;

			// Name (Id 1) and Folder (Id 2) go in first, and provider columns are merged by Id,
			// skipping Ids already present. A provider column with Id 0 would therefore land ahead
			// of Name.
			staticColumn = new ColumnInfo(1, LocalizableStrings.LABEL_ColumnHeaderName, 120, HorizontalAlignment.Left);
			m_allColumnsList.Add(staticColumn);

			staticColumn = new ColumnInfo(2, LocalizableStrings.LABEL_ColumnHeaderFolder, 150, HorizontalAlignment.Left);
			m_allColumnsList.Add(staticColumn);

			for (int index = 0; index < m_providerInfoList.Count; index++)
			{
				ProviderInfo provInfo = m_providerInfoList[index];
				List<ColumnInfo> columnInfoList = provInfo.m_startupInfo.m_columnInfoList;

				for (int j = 0; j < columnInfoList.Count; j++)
				{
					staticColumn = columnInfoList[j];

					if (!IsColumnInList(m_allColumnsList, staticColumn))
						InsertColumnInList(m_allColumnsList, staticColumn);
				}
			}
		}

		public ColumnInfo	GetColumnInfo(int index)
		{
			if (index >= 0 && index < m_allColumnsList.Count)
				return m_allColumnsList[index];
			return null;
		}

		/// <summary>
		/// Providers are asked in load order and the first answer other than -1 wins; -1 means none
		/// has a preference.
		/// </summary>
		public int	GetPreferredColumnIndex(ColumnInfo column)
		{
			foreach (ProviderInfo provInfo in m_providerInfoList)
			{
				if (provInfo.m_provider != null)
				{
					int index = provInfo.m_provider.GetPreferredColumnIndex(column);
					if (index != -1) return index;
				}
			}
			
			return -1;
		}

		public int GetTotalColumns()
		{
			return m_allColumnsList.Count;
		}

		public string GetAddFilesFilter()
		{
			return m_addFilesFilter;
		}

		private void CreateAddFilesFilter()
		{
			StringBuilder sbFilesFilter;
			StringBuilder sbFilter;

			sbFilesFilter = new StringBuilder();
			sbFilter = new StringBuilder();

			foreach (ProviderInfo provInfo in m_providerInfoList)
			{
				foreach (FileTypeInfo fileTypeInfo in provInfo.m_startupInfo.m_fileTypeInfoList)
				{
					// Extensions x and y of types A and B build "A (x)|x|B (y)|y|" and "x;y;"
					// before trimming below.
					sbFilter.AppendFormat("{0} ({1})|{1}|", fileTypeInfo.m_type, fileTypeInfo.m_extension);
					sbFilesFilter.AppendFormat("{0};", fileTypeInfo.m_extension);
				}
			}

			// Drops the trailing separators; with no file types at all the builders are empty and
			// nothing is dropped.
			if (sbFilter.Length > 0) sbFilter.Remove(sbFilter.Length-1, 1);
			if (sbFilesFilter.Length > 0) sbFilesFilter.Remove(sbFilesFilter.Length-1, 1);

			m_addFilesFilter = Utilities.FormatString("FPFILTER_AddDocuments", sbFilter, sbFilesFilter);
		}
	}
}
