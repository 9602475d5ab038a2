/*
 * Wraps a native XML DOM pointer together with a flag that says whether Dispose frees it. One
 * constructor adopts an existing pointer as it is. The file-name constructor creates a new DOM,
 * loads the file into it and sets the flag, so that DOM is freed on Dispose.
 */
using System;

namespace Bentley.PrintPreparation
{
    public unsafe struct XmlDom : IDisposable
    {
        public XmlDom(CXmlDom* xmlDomRef, bool freeDom)
        {
            this.xmlDomRef = xmlDomRef;
            this.freeDom = freeDom;
        }

        public XmlDom(WString* xmlFilename)
        {
            freeDom = true;

            fixed ( CXmlDom** ppXmlDom = &xmlDomRef )
            {
                Mdl.XMLDom_create(ppXmlDom);
            }

            Mdl.XMLDom_load(xmlDomRef, null /* dgnModel */, Module1.GetWideChars(xmlFilename), null, null);
        }

        public CXmlDom* xmlDomRef;
        public bool freeDom;

        #region IDisposable Members

        public void Dispose()
        {
            if ( freeDom == true )
            {
                CXmlDom* xmlDomRef = this.xmlDomRef;
                if ( xmlDomRef != null )
                {
                    Mdl.XMLDom_free(xmlDomRef);
                }
            }
        }

        #endregion
    }
}
