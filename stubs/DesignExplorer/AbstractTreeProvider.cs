// Stand-in for the design-explorer framework: the base of a provider: its add-in, name, localizer and image, the
// tree it fills, and the hooks the explorer calls when it shows (Enable), hides (Disable) or reloads the provider.
using System;
using Bentley.UI.Controls.WinForms;

namespace Bentley.DesignExplorer
{
    public abstract class AbstractTreeProvider : INavigatorTreeProvider, IDisposable
    {
        private readonly object m_addIn;
        private readonly string m_name;
        private readonly IStringLocalizer m_stringLocalizer;
        private string m_imageName;
        private NavigatorTree m_navigatorTree;
        private bool m_enabled;

        protected AbstractTreeProvider (object addIn, string nameIn, IStringLocalizer stringLocalizerIn, string imageNameIn)
        {
            m_addIn = addIn;
            m_name = nameIn;
            m_stringLocalizer = stringLocalizerIn;
            m_imageName = imageNameIn;
        }

        protected AbstractTreeProvider (object addIn, string nameIn, IStringLocalizer stringLocalizerIn)
            : this (addIn, nameIn, stringLocalizerIn, null)
        {
        }

        /// <summary>How the tree shows its nodes: as a tree (the default) or as a table of rows.</summary>
        public NavigatorTreeLayout Layout { get; set; }

        public string Name { get { return m_name; } }
        public string LocalizedName { get { return null == m_stringLocalizer ? m_name : m_stringLocalizer.GetLocalizedString (m_name); } }
        public string ImageName { get { return m_imageName; } set { m_imageName = value; } }
        public object Application { get { return m_addIn; } }
        /// <summary>Whether the provider's tree is showing in its dialog.</summary>
        public bool Visible { get; set; }
        public IStringLocalizer StringLocalizer { get { return m_stringLocalizer; } }
        public bool IsEnabled { get { return m_enabled; } }
        /// <summary>What builds the tool box shown above the provider's tree; none by default.</summary>
        public IProviderToolBoxHandler ToolBoxHandler { get; set; }

        /// <summary>The generators asked for the actions of this provider's nodes.</summary>
        public ActionGeneratorManager ActionGeneratorManager { get; } = new ActionGeneratorManager ();

        /// <summary>The tree the provider fills: made by CreateNavigatorTree on first use.</summary>
        public NavigatorTree NavigatorTree
        {
            get
            {
                if (null == m_navigatorTree)
                    m_navigatorTree = CreateNavigatorTree ();
                return m_navigatorTree;
            }
            set { m_navigatorTree = value; }
        }

        protected virtual NavigatorTree CreateNavigatorTree ()
        {
            return new NavigatorTree (this);
        }

        public abstract NavigatorNode CreateRoot ();

        public virtual bool DoesAllowChildren (NavigatorNode nodeIn)
        {
            return true;
        }

        public virtual void RegisterNode (NavigatorNode nodeIn)
        {
        }

        public virtual void DeregisterNode (NavigatorNode nodeIn)
        {
        }

        public virtual int GetHashCode (NavigatorNode nodeIn)
        {
            return null == nodeIn.DomainObject ? nodeIn.GetHashCode () : nodeIn.DomainObject.GetHashCode ();
        }

        public virtual bool IsEqual (NavigatorNode nodeIn, NavigatorNode toCompare)
        {
            return object.ReferenceEquals (nodeIn, toCompare) || (null != nodeIn.DomainObject && nodeIn.DomainObject.Equals (toCompare.DomainObject));
        }

        public virtual void Enable ()
        {
            m_enabled = true;
            EnableEventTracking ();
        }

        public virtual void Disable ()
        {
            DisableEventTracking ();
            m_enabled = false;
        }

        public virtual void EnableEventTracking ()
        {
        }

        public virtual void DisableEventTracking ()
        {
        }

        public virtual void Reload ()
        {
            if (null != m_navigatorTree)
                m_navigatorTree.Reload ();
            DefaultSelectionOnReload ();
        }

        /// <summary>Selects what the provider selects after a reload; nothing by default.</summary>
        protected virtual void DefaultSelectionOnReload ()
        {
        }

        /// <summary>Drops the tree and its TreeView; a new tree is made on next use.</summary>
        public void DeleteNavigatorTree ()
        {
            if (null == m_navigatorTree)
                return;
            m_navigatorTree.Unload ();
            m_navigatorTree.DisposeTreeView ();
            m_navigatorTree = null;
        }

        /// <summary>Drops the tree's nodes.</summary>
        public void Clear ()
        {
            if (null != m_navigatorTree)
                m_navigatorTree.Unload ();
        }

        /// <summary>Refreshes the provider (at once: the stand-in has no idle time to wait for).</summary>
        public void ScheduleRefresh (bool refreshPropertiesIn)
        {
            Refresh (refreshPropertiesIn);
        }

        /// <summary>Reloads the tree (at once: the stand-in has no idle time to wait for).</summary>
        public void ScheduleReload ()
        {
            Reload ();
        }

        public virtual void SynchToSelectionSet ()
        {
        }

        /// <summary>Redraws what the provider shows; the base shows nothing of its own.</summary>
        public virtual void Refresh (bool refreshPropertiesIn)
        {
        }

        /// <summary>The provider showing this one's selection; none by default.</summary>
        public virtual Bentley.MicroStation.General.IProvider GetSelectionProvider (object addIn, IStringLocalizer stringLocalizerIn)
        {
            return null;
        }

        protected virtual void Dispose (bool disposing)
        {
        }

        public void Dispose ()
        {
            Dispose (true);
            GC.SuppressFinalize (this);
        }
    }
}
