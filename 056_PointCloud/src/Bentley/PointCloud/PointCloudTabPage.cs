/*
 * Abstract base for pages of the point cloud tab control. Each page gives a sort priority, is
 * added together with a resizable parent and forwards resize queries to that parent.
 * CreateFromAssembly loads an assembly and creates one page of each concrete subclass marked with
 * PointCloudTabPageAttribute, using its parameterless constructor.
 */
using System;
using System.Windows.Forms;

using Bentley.MicroStation.WinForms;
using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.PointCloud
    {
    public abstract class PointCloudTabPage : TabPage, UI.Controls.WinForms.GroupPanel.IResizableParent
        {
        /// <summary>
        /// Reference priorities: the form sorts ascending, so 0 places a page at the front and 1000
        /// at the back.
        /// </summary>
        public enum TabPageSortPriority
            {
            TabPageFirst = 0,
            TabPageLast = 1000
            }

        public PointCloudTabPage ()
            {
            }

        /// <summary>
        /// Records the parent before adding the page; the resize members rely on it.
        /// </summary>
        public virtual void  AddToTabControl(UI.Controls.WinForms.GroupPanel.IResizableParent resizableParent, TabControl control)
            {
            m_resizableParent = resizableParent;
            control.TabPages.Add(this);
            }

        public abstract int  GetSortPriority();

        /// <summary>
        /// A page of each class of the assembly that carries PointCloudTabPageAttribute; null when the assembly
        /// cannot be loaded.
        /// </summary>
        public static System.Collections.Generic.List<PointCloudTabPage> CreateFromAssembly(string assemblyPath)
            {
            System.Reflection.Assembly assembly;
            try
                {
                assembly = System.Reflection.Assembly.LoadFrom(assemblyPath);
                }
            catch (System.IO.IOException)
                {
                return null;
                }
            System.Collections.Generic.List<PointCloudTabPage> pages = new System.Collections.Generic.List<PointCloudTabPage>();
            // The attribute must be on the class itself, because inherited attributes are not
            // checked.
            foreach (Type type in assembly.GetTypes())
                if (typeof(PointCloudTabPage).IsAssignableFrom(type) && !type.IsAbstract && type.IsDefined(typeof(PointCloudTabPageAttribute), false))
                    pages.Add((PointCloudTabPage)Activator.CreateInstance(type));
            return pages;
            }

        public virtual void SetSelectedItem(string name)
            {            
            }

        #region Private Implementation variables

        private UI.Controls.WinForms.GroupPanel.IResizableParent m_resizableParent;

        #endregion

        public virtual bool AllowParentResize
            {
            get
                {
                // False until the page has been added with a parent.
                return (null != m_resizableParent) ? m_resizableParent.AllowParentResize : false;
                }
            }

        public virtual System.Drawing.Size MaximumPossibleSize
            {
            // Valid only after AddToTabControl has set the parent; the same holds for
            // OnParentResizeRequested.
            get { return m_resizableParent.MaximumPossibleSize; }
            }

        public virtual void OnParentResizeRequested(System.Drawing.Size requestedClientSize)
            {
            m_resizableParent.OnParentResizeRequested(requestedClientSize);
            }
        }

    /// <summary>
    /// Marks a class for CreateFromAssembly; it is not inherited, so each subclass must carry it.
    /// </summary>
    [AttributeUsage (AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class PointCloudTabPageAttribute : Attribute
        {
        }
    }
