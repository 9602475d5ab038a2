using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace Bentley.PDFLibInterface
{
    /// <summary>
    /// IAction 访问器
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// Target page for GoTo-style actions; the command reader maps 0 to page 1.
        /// </summary>
        int PageNumber{ get; }

        /// <summary>
        /// 名目目的地
        /// </summary>
        string NamedDestination { get; }
	
        /// <summary>
        /// 目的动作
        /// </summary>
        enum Type{Unknown = 0, GoTo = 1, GoToR = 2, GoToE = 3, Launch = 4, Thread = 5, URI = 6};
        /// <summary>
        /// Kind of action, taken from the Type enum; Unknown is 0.
        /// </summary>
        Type ActionType{ get; }
    }

    //
    //    IBookmark--book--A bookmark in a PDF file
    //
    public interface IBookmark
    {
        /// <summary>
        /// 书签名
        /// </summary>
        string Title{ get; }
        /// <summary>
        /// Tells apart bookmarks that share the same title; FindBookmark uses it together with the
        /// name.
        /// </summary>
        int SequenceNumber{ get; }
        /// <summary>
        ///   The bookmarks underneath this one.
        ///      empty if none.
        /// </summary>
        ICollection SubBookmarks{ get; }
        /// <summary>
        /// 书签的动作
        /// </summary>
        IAction Action { get; }
        /// <summary>
        ///   The document of this bookmark.
        /// </summary>
        IDocument Document { get; }
        /// <summary>
        ///    find bookmark
        /// </summary>
        /// <param name="name">线性脚标或书签名</param>
        /// <param name="sequenceNumber">若name是书签名,则需要指定第几个函数</param>
        /// <param name="searchTree">指定是否包含子书签</param>
        /// <returns></returns>
        IBookmark FindBookmark(string name, int sequenceNumber, [MarshalAs(UnmanagedType.U1)] bool searchTree);
        /// <summary>
        ///  parent of this bookmark.
        /// </summary>
        IBookmark Parent{ get; }
        /// <summary>
        /// Redeclared so that every implementation has to supply its own text.
        /// </summary>
        string ToString();
    }

    //
    //    IDocument--Document--A PDF document.
    // 文档对象
    public interface IDocument : IDisposable
    {	
        /// <summary>
        /// 书签
        /// </summary>
        System.Collections.ICollection Bookmarks { get; }
        /// <summary>
        /// 查找书签
        /// </summary>
        /// <param name="name">线性脚标或书签名</param>
        /// <param name="sequenceNumber">若name是书签名,则需要指定第几个函数</param>
        /// <param name="searchTree">指定是否包含子书签</param>
        /// <returns></returns>
        IBookmark FindBookmark(string name, int sequenceNumber, [MarshalAs(UnmanagedType.U1)] bool searchTree);			
        /// <summary>
        /// 得到了物理文件名FileName
        /// </summary>
        string FileName { get; }		
    }
}
