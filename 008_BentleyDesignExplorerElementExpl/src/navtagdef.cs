/*
 * Supplies a navigator tree with a leaf node for a tag definition. The name is copied from native
 * memory once, in the constructor, and later calls return that copy. The node never has children
 * and always shows the image named "Tag".
 */
using Bentley.UI.Controls.WinForms;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bentley.DesignExplorer.ElementExplorer
{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    /// <include file='$(TOOLSUBDIR)toolDocumentation.xml' path='LinkageInfo/LinkageInfo[@name="NavigatorNodeDefCLRVB"]/*'/>
    public class NavTagDef : IChildHandler, IGetNameHandler, IDisplayImageHandler, IDisposable
    {
        
        private string m_name;

        unsafe public NavTagDef (tagDefinition* attrDefIn)
        {
            // Reads the definition's first bytes as a null-terminated UTF-16 string, so the
            // pointer must be non-null and needs to stay valid only during construction.
            m_name = new string ((char*) attrDefIn);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        virtual public bool CanHaveChildren (NavigatorNode nodeIn)
        {
            return false;
        }

        virtual public List<NavigatorNode> GetChildren (NavigatorNode nodeIn, ChildrenType typeIn)
        {
            // Returns null, not an empty list, for every request.
            return null;
        }

        virtual public string GetName (NavigatorNode nodeIn)
        {            
            return m_name;
        }

        virtual public int GetImageIndex (NavigatorNode nodeIn, ImageType imageTypeIn)
        {
            return DesignExplorer.Get().GetImageIndexFromName (nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get (), "Tag");
        }

        virtual protected void Dispose([MarshalAs(UnmanagedType.U1)] bool e) 
        {
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
