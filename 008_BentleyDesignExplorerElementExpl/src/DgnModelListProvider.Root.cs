namespace Bentley.DesignExplorer.ElementExplorer
{
	using Bentley.Internal.MicroStation;

	public partial class DgnModelListProvider
	{
		/// <summary>
		/// The header node of the reviewed file: its models become its children. Kept in
		/// m_modelHeaderNode; null when no file is open.
		/// </summary>
		public override NavigatorNode CreateRoot()
		{
			DgnFileObject dgnFileObject = DgnFileObject.GetMasterFile();
			if (null == dgnFileObject)
			{
				m_modelHeaderNode = null;
				return null;
			}

			m_modelHeaderNode = new NavigatorNode(this, new NavModelHeader(dgnFileObject));
			return m_modelHeaderNode;
		}
	}
}
