/*
 * Helpers that work on native container, string and option structures by reading and writing
 * fields at fixed byte offsets, plus a few managed routines. Tree erasers, range copy, fill and
 * destroy loops, and a vector of 4-byte elements (first, last and end pointers at offsets 4, 8 and
 * 12) follow the same pattern: callers pass raw pointers, and the helpers step through them
 * element by element. Option accessors read and write packaging flags, the password and text
 * fields. Paired Begin/End routines set a configuration variable for a span of work and then undo
 * it, so each Begin has to be matched by its End on the same structure. The managed part scans
 * program-folder roots for versioned importer directories and picks the highest version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

unsafe partial class Module1
{
    
    /// <summary>
    /// Reinterprets the holder's address as a WString, so the result points at the same memory as
    /// the argument.
    /// </summary>
    internal static Bentley.WString* ToWString(std.StringHolder* _Val)
    {
        return ((Bentley.WString*)(_Val));
    }
    
    /// <summary>
    /// Releases a map node block with delete.
    /// </summary>
    internal static void FreeMapNode(std.AllocatorBase* allocator, std.bm._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    
    /// <summary>
    /// Steps the iterator in place through its const form and returns the same pointer, so the
    /// caller's own iterator moves.
    /// </summary>
    internal static std.Container.iterator* AdvanceIterator(std.Container.iterator* iterator)
    {
        IncrementConstIterator((std.Container.const_iterator*)iterator);
        return iterator;
    }
    
    /// <summary>
    /// Mirror of AdvanceIterator: steps the caller's iterator back in place through its const form
    /// and returns it.
    /// </summary>
    internal static std.Container.iterator* RetreatIterator(std.Container.iterator* iterator)
    {
        DecrementConstIterator((std.Container.const_iterator*)iterator);
        return iterator;
    }
    
    /// <summary>
    /// Requests two bytes per wide char by shifting _Count left one bit; 10 chars ask for 20 bytes.
    /// </summary>
    internal static char* AllocateWideChars(Bentley.Memory.MemoryPoolBase* pool, uint _Count)
    {
        return ((char*)(memutil_malloc((_Count << 1), 1299005804)));
    }
    
    /// <summary>
    /// The node's value begins 68 bytes into the node and is returned as a byte pointer for the
    /// caller to cast.
    /// </summary>
    internal static sbyte* GetMapNodeValuePointer(std.bm._Node* _Pnode)
    {
        return ((sbyte*)((byte*)_Pnode + 68));
    }
    
    internal static std.bm._Node** GetHeadNodePointer(std.Container* container)
    {
        // Follows the pointer stored at offset 4 of the container and returns the address 4 bytes
        // into that block, where the caller can read or replace the head node pointer.
        return ((std.bm._Node**)(*(byte**)((byte*)container + 4) + 4));
    }
    
    /// <summary>
    /// Frees a subtree: each node first recurses into the child at offset 8, then the loop moves on
    /// along the pointer at offset 0, so only one branch uses the call stack. The walk stops at any
    /// node whose byte at offset 61 is nonzero, and such nodes are left in place. Each visited node
    /// has its value destroyed before its memory is released.
    /// </summary>
    internal static void DestroyTreeNodes(std.EmbedTree* tree, std.bl._Node* _Rootnode)
    {
        var node = _Rootnode;
        if ((*((sbyte*)_Rootnode + 61) == 0))
        {
            do 
            {
                DestroyTreeNodes(tree, *(std.bl._Node**)((byte*)node + 8));
                // Fetched before the delete below, because after it the node's memory is gone.
                node = *(std.bl._Node**)node;
                DestroyTreeNodeValue(_Rootnode);
                delete(_Rootnode);
                _Rootnode = node;
            }
            while ((*((sbyte*)node + 61) == 0));
        }
    }
    
    /// <summary>
    /// Destroys only the stored value; the node memory itself stays allocated.
    /// </summary>
    internal static void ReleaseTreeNodeValue(std.NodeAllocator* allocator, std.bl._Node* _Ptr)
    {
        DestroyTreeNodeValue(_Ptr);
    }
    
    /// <summary>
    /// Same erase walk as DestroyTreeNodes, but for map nodes: the stop byte sits at offset 69, and
    /// each value is a string holder destroyed by DestroyMapNodeValue.
    /// </summary>
    internal static void DestroyMapNodes(std.Container* container, std.bm._Node* _Rootnode)
    {
        var node = _Rootnode;
        if ((*((sbyte*)_Rootnode + 69) == 0))
        {
            do 
            {
                DestroyMapNodes(container, *(std.bm._Node**)((byte*)node + 8));
                node = *(std.bm._Node**)node;
                DestroyMapNodeValue(_Rootnode);
                delete(_Rootnode);
                _Rootnode = node;
            }
            while ((*((sbyte*)node + 69) == 0));
        }
    }
    
    internal static void ReleaseMapNodeValue(std.AllocatorBase* allocator, std.bm._Node* _Ptr)
    {
        DestroyMapNodeValue(_Ptr);
    }
    
    /// <summary>
    /// Negation of EqualStrings, so two strings differ when any character or their length differs.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NotEqualStrings(std.BasicWString* _Left, std.BasicWString* _Right)
    {
        return (!(EqualStrings(_Left, _Right)));
    }
    
    /// <summary>
    /// Passes all four arguments unchanged to FormatWideText and returns its pointer.
    /// </summary>
    internal static char* FindCharSequence(char* _First1, uint _Size, char* _First2, uint _Count)
    {
        return (FormatWideText(_First1, _Size, _First2, _Count));
    }
    
    /// <summary>
    /// Forwards to CopyConstructWStringRange with the allocator reinterpreted as a StdSharedHolder
    /// pointer, and returns that call's result.
    /// </summary>
    internal static Bentley.WString* ConstructWStringsFromRange(std.ForeignReaderStream* allocator, std.HandleComparer _First, std.HandleComparer _Last, Bentley.WString* _Ptr)
    {
        return (CopyConstructWStringRange(_First, _Last, _Ptr, (std.StdSharedHolder*)allocator));
    }
    
    /// <summary>
    /// True when CompareStrings is negative; "ab" sorts before "abc" because a matching prefix
    /// orders the shorter string first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool LessThanStrings(std.BasicWString* _Left, std.BasicWString* _Right)
    {
        return ((CompareStrings(_Left, _Right) < 0));
    }
    
    /// <summary>
    /// Writes each source string into the matching destination slot through AppendString. Returns
    /// one past the last slot written, and an empty range writes nothing and returns _Dest.
    /// </summary>
    internal static Bentley.WString* CopyWStringRange(Bentley.WString* _First, Bentley.WString* _Last, Bentley.WString* _Dest)
    {
        var destination = _Dest;
        for (var source = _First; (source != _Last); )
        {
            AppendString(destination, source);
            destination = (destination + 1);
            source = (source + 1);
        }
        return destination;
    }
    
    /// <summary>
    /// Copies each record with CopySourceRecord and returns one past the last destination record;
    /// an empty range returns _Dest.
    /// </summary>
    internal static ProvenanceSourceRecord* CopySourceRecordRange(ProvenanceSourceRecord* _First, ProvenanceSourceRecord* _Last, ProvenanceSourceRecord* _Dest)
    {
        var destination = _Dest;
        for (var source = _First; (source != _Last); )
        {
            CopySourceRecord(destination, source);
            destination = (destination + 1);
            source = (source + 1);
        }
        return destination;
    }
    
    /// <summary>
    /// Passes all four arguments unchanged to FormatWideTextChecked and returns its pointer.
    /// </summary>
    internal static char* FindCharSequenceReverse(char* _First1, uint _Size, char* _First2, uint _Count)
    {
        return (FormatWideTextChecked(_First1, _Size, _First2, _Count));
    }
    
    /// <summary>
    /// Resets every string in [_First, _Last) in order, front to back.
    /// </summary>
    internal static void DestroyWStringRange(Bentley.WString* _First, Bentley.WString* _Last, std.StdSharedHolder* _Al)
    {
        for (var current = _First; (current != _Last); )
        {
            ResetString(current);
            current = (current + 1);
        }
    }
    
    /// <summary>
    /// Forwards to CopyConstructWStrings with the allocator reinterpreted as a StdSharedHolder
    /// pointer.
    /// </summary>
    internal static Bentley.WString* ConstructWStringsFromArray(std.ForeignReaderStream* allocator, Bentley.WString* _First, Bentley.WString* _Last, Bentley.WString* _Ptr)
    {
        return (CopyConstructWStrings(_First, _Last, _Ptr, (std.StdSharedHolder*)allocator));
    }
    
    /// <summary>
    /// Destroys every record in [_First, _Last) in order, front to back.
    /// </summary>
    internal static void DestroySourceRecordRange(ProvenanceSourceRecord* _First, ProvenanceSourceRecord* _Last, std.StdMapNodeHandle* _Al)
    {
        for (var current = _First; (current != _Last); )
        {
            DestroySourceRecord(current);
            current = (current + 1);
        }
    }
    
    /// <summary>
    /// Forwards to CopyConstructRemoverPointers with the allocator reinterpreted as a StdPairBase
    /// pointer.
    /// </summary>
    internal static TemporaryFileRemover** ConstructRemoverPointers(std.RemoverAllocator* allocator, TemporaryFileRemover** _First, TemporaryFileRemover** _Last, TemporaryFileRemover** _Ptr)
    {
        return (CopyConstructRemoverPointers(_First, _Last, _Ptr, (std.StdPairBase*)allocator));
    }
    
    /// <summary>
    /// Stores the single pointer *_Val into every slot of [_First, _Last). It copies the pointer
    /// value, not the object it refers to.
    /// </summary>
    internal static void CopyRemoverPointerRange(TemporaryFileRemover** _First, TemporaryFileRemover** _Last, TemporaryFileRemover** _Val)
    {
        for (var current = _First; (current != _Last); )
        {
            *current = *_Val;
            current = (current + 1);
        }
    }
    
    internal static void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
        var temporary = *_Left;
        *_Left = *_Right;
        *_Right = temporary;
    }
    
    /// <summary>
    /// The tree node's value lives 12 bytes into the node.
    /// </summary>
    internal static void DestroyTreeNodeValue(std.bl._Node* node)
    {
        DestroyNodeValue((std.NodeValueHolder*)((byte*)node + 12));
    }
    
    /// <summary>
    /// The map node's string holder lives 12 bytes into the node.
    /// </summary>
    internal static void DestroyMapNodeValue(std.bm._Node* node)
    {
        DestroyStringHolder((std.StringHolder*)((byte*)node + 12));
    }
    
    /// <summary>
    /// Lengths are read from offset 20 of each string, and the whole left string is compared with
    /// the whole right one through CompareStringRange.
    /// </summary>
    internal static int CompareStrings(std.BasicWString* str, std.BasicWString* _Right)
    {
        var rightSize = *(uint*)((byte*)_Right + 20);
        return (CompareStringRange(str, 0, *(uint*)((byte*)str + 20), GetStringPointer(_Right), rightSize));
    }
    
    /// <summary>
    /// Compares the part of str that starts at _Off and is at most _N0 chars long with _Count chars
    /// at _Ptr. Characters decide first, and length only breaks a tie on a matching prefix. For
    /// "abc" against "abcd", 3 chars are compared and all match, then _N0 = 3 &lt; 4 gives -1.
    /// </summary>
    internal static int CompareStringRange(std.BasicWString* str, uint _Off, uint _N0, char* _Ptr, uint _Count)
    {
        var size = *(uint*)((byte*)str + 20);
        // An offset past the end of str calls ResetNativeState before the method goes on.
        if ((size < _Off))
        {
            ResetNativeState();
        }
        var remaining = (size - _Off);
        // Clamps the requested length to what remains after the offset; with size 5, _Off 2 and
        // _N0 10, _N0 becomes 3.
        if ((remaining < _N0))
        {
            _N0 = remaining;
        }
        uint length;
        // Only the shorter of the two lengths is compared char by char, so neither side is read
        // past its own count.
        if ((_N0 < _Count))
        {
            length = _N0;
        }
        else
        {
            length = _Count;
        }
        var result = CompareWideText((GetStringPointer(str) + _Off), _Ptr, length);
        int comparison;
        if ((result != 0))
        {
            comparison = result;
        }
        else
        {
            int sizeOrder;
            if ((_N0 < _Count))
            {
                sizeOrder = -1;
            }
            else if ((_N0 != _Count))
            {
                sizeOrder = 1;
            }
            else
            {
                sizeOrder = 0;
            }
            comparison = sizeOrder;
        }
        return comparison;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EqualStrings(std.BasicWString* _Left, std.BasicWString* _Right)
    {
        return ((CompareStrings(_Left, _Right) == 0));
    }
    
    /// <summary>
    /// Writes the same _Val into every slot through AppendString, advancing _First in place until
    /// it reaches _Last.
    /// </summary>
    internal static void FillWStringRange(Bentley.WString* _First, Bentley.WString* _Last, Bentley.WString* _Val)
    {
        for (; (_First != _Last); )
        {
            AppendString(_First, _Val);
            _First = (_First + 1);
        }
    }
    
    /// <summary>
    /// Copies field by field: ints at offsets 0 and 4, string views at 8, 36 and 72 through
    /// AssignStringView, and a long at 64. Returns destination.
    /// </summary>
    internal static ProvenanceSourceRecord* CopySourceRecord(ProvenanceSourceRecord* destination, ProvenanceSourceRecord* source)
    {
        *(int*)destination = *(int*)source;
        *(int*)((byte*)destination + 4) = *(int*)((byte*)source + 4);
        AssignStringView((std.StringView*)((byte*)destination + 8), (std.StringView*)((byte*)source + 8));
        AssignStringView((std.StringView*)((byte*)destination + 36), (std.StringView*)((byte*)source + 36));
        *(long*)((byte*)destination + 64) = *(long*)((byte*)source + 64);
        AssignStringView((std.StringView*)((byte*)destination + 72), (std.StringView*)((byte*)source + 72));
        return destination;
    }
    
    /// <summary>
    /// Writes *_Val into _Count consecutive slots starting at _First, counting down to zero; a
    /// count of 0 writes nothing.
    /// </summary>
    internal static void FillRemoverPointerCount(TemporaryFileRemover** _First, uint _Count, TemporaryFileRemover** _Val)
    {
        for (var current = _First; (0 < _Count); _Count = (_Count - 1))
        {
            *current = *_Val;
            current = (current + 1);
        }
    }
    
    /// <summary>
    /// Copies from the back: both ends step down first and then the slot is written, so a
    /// destination that overlaps the later part of the source is read before it is overwritten.
    /// Returns the lowest slot written, which is _Dest - 3 for three strings.
    /// </summary>
    internal static Bentley.WString* CopyWStringsBackward(Bentley.WString* _First, Bentley.WString* _Last, Bentley.WString* _Dest, std.random_access_iterator_tag iteratorCategory, std._Nonscalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeCategory)
    {
        for (; (_First != _Last); )
        {
            _Last = (_Last - 1);
            _Dest = (_Dest - 1);
            AppendString(_Dest, _Last);
        }
        return _Dest;
    }
    
    /// <summary>
    /// Moves the pointers as one block of 4 bytes each: 3 pointers make 12 bytes and give start =
    /// _Dest - 12. memmove_s allows overlapping source and destination. Returns start, the new
    /// beginning of the block; an empty range copies nothing and returns _Dest.
    /// </summary>
    internal static TemporaryFileRemover** MoveRemoverPointersBackward(TemporaryFileRemover** _First, TemporaryFileRemover** _Last, TemporaryFileRemover** _Dest, std.random_access_iterator_tag iteratorCategory, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeCategory)
    {
        var count = (int)(_Last - _First);
        var byteCount = (count * 4);
        var start = (TemporaryFileRemover**)((byte*)_Dest - byteCount);
        if ((0 < count))
        {
            memmove_s(start, ((uint)(byteCount)), _First, ((uint)(byteCount)));
        }
        return start;
    }
    
    /// <summary>
    /// Assigns _Val into the slot at _Ptr, and a null _Ptr counts as done without doing anything.
    /// If AssignString throws, constructed stays false, so the finally block calls delete on the
    /// target and its place before the exception continues.
    /// </summary>
    internal static void ConstructWString(Bentley.WString* _Ptr, Bentley.WString* _Val)
    {
        Bentley.WString* target;
        void* place = _Ptr;
        target = _Ptr;
        var constructed = false;
        try
        {
            if ((_Ptr == null))
            {
                constructed = true;
            }
            else
            {
                AssignString(_Ptr, _Val);
                constructed = true;
            }
        }
        finally
        {
            if ((constructed == false))
            {
                delete(target, place);
            }
        }
    }
    
    /// <summary>
    /// Counterpart of MoveRemoverPointersBackward: copies count * 4 bytes to _Dest and returns
    /// _Dest plus that byte count, one past the last pointer written. 2 pointers give _Dest + 8
    /// bytes.
    /// </summary>
    internal static TemporaryFileRemover** MoveRemoverPointersForward(TemporaryFileRemover** _First, TemporaryFileRemover** _Last, TemporaryFileRemover** _Dest, std.StdPairBase* pairTag, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeCategory)
    {
        var count = (int)(_Last - _First);
        var byteCount = (count * 4);
        var end = ((byte*)_Dest + byteCount);
        if ((0 < count))
        {
            memmove_s(_Dest, ((uint)(byteCount)), _First, ((uint)(byteCount)));
        }
        return ((TemporaryFileRemover**)(end));
    }
    
    /// <summary>
    /// Returns _Time1 minus _Time2 in seconds as a double, as the C runtime _difftime64 defines it.
    /// </summary>
    internal static double ElapsedSeconds(long _Time1, long _Time2)
    {
        return (_difftime64(_Time1, _Time2));
    }
    
    /// <summary>
    /// The sentry's status is a byte at offset 4, and any nonzero value counts as ok.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool SentryIsOk(std.StreamIter.sentry* sentry)
    {
        return (*((byte*)sentry + 4) != 0);
    }
    
    /// <summary>
    /// PackageProtectionOptions layout used by the accessors below: license type int at 0, password
    /// buffer at 4, wide strings at 32, 60 and 92, print flag at 88 and export flag at 89.
    /// </summary>
    internal static Bentley.MicroStation.IModel.LicenseType GetLicenseType(Bentley.MicroStation.IModel.PackageProtectionOptions* options)
    {
        return (Bentley.MicroStation.IModel.LicenseType)(*(int*)options);
    }
    
    internal static void SetCanExport(Bentley.MicroStation.IModel.PackageProtectionOptions* options, [MarshalAs(UnmanagedType.U1)] bool canExport)
    {
        *(bool*)((byte*)options + 89) = canExport;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetCanExport(Bentley.MicroStation.IModel.PackageProtectionOptions* options)
    {
        return (*((byte*)options + 89) != 0);
    }
    
    internal static void SetCanPrint(Bentley.MicroStation.IModel.PackageProtectionOptions* options, [MarshalAs(UnmanagedType.U1)] bool canPrint)
    {
        *(bool*)((byte*)options + 88) = canPrint;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetCanPrint(Bentley.MicroStation.IModel.PackageProtectionOptions* options)
    {
        return (*((byte*)options + 88) != 0);
    }
    
    /// <summary>
    /// A non-null, non-empty password must pass protectApp_checkValidPassword. A rejected one
    /// returns 32768 and leaves the stored password as it was, and an accepted one goes into the
    /// buffer at offset 4 and returns 0. A null or empty password disposes the stored buffer and
    /// also returns 0.
    /// </summary>
    internal static int SetPackagePassword(Bentley.MicroStation.IModel.PackageProtectionOptions* options, sbyte* password)
    {
        if (((password != null) 
                    && (0 != *password)))
        {
            if ((protectApp_checkValidPassword(password) == 0))
            {
                return 32768;
            }
            AppendString((std.PackedStringBuffer*)((byte*)options + 4), password);
            return 0;
        }
        DisposeStringObject((std.PackedStringBuffer*)((byte*)options + 4));
        return 0;
    }
    
    /// <summary>
    /// Reads the password buffer at offset 4, the one SetPackagePassword fills or disposes.
    /// </summary>
    internal static sbyte* GetPackagePassword(Bentley.MicroStation.IModel.PackageProtectionOptions* options)
    {
        return (GetStringData((std.PackedStringBuffer*)((byte*)options + 4)));
    }
    
    /// <summary>
    /// Returns the character pointer of the wide string at offset 32.
    /// </summary>
    internal static char* GetFileNameText(Bentley.MicroStation.IModel.PackageProtectionOptions* options)
    {
        return (GetStringPointer((std.BasicWString*)((byte*)options + 32)));
    }
    
    /// <summary>
    /// Returns the character pointer of the wide string at offset 60.
    /// </summary>
    internal static char* GetDescriptionText(Bentley.MicroStation.IModel.PackageProtectionOptions* options)
    {
        return (GetStringPointer((std.BasicWString*)((byte*)options + 60)));
    }
    
    /// <summary>
    /// Returns the character pointer of the wide string at offset 92.
    /// </summary>
    internal static char* GetAuthorText(Bentley.MicroStation.IModel.PackageProtectionOptions* options)
    {
        return GetStringPointer((std.BasicWString*)((byte*)options + 92));
    }
    
    /// <summary>
    /// Copies the text after the last comma of IDString into name, skipping one leading space, and
    /// with no comma it copies the whole string; "abc, def" gives "def". The copy includes the
    /// terminating zero, so name must hold at least that many bytes.
    /// </summary>
    internal static void CopyTextAfterLastComma(sbyte* name, sbyte* IDString)
    {
        *name = 0;
        var source = strrchr(IDString, ',');
        if ((source == null))
        {
            source = IDString;
        }
        else
        {
            source = (source + 1);
            // Only one space is skipped, so "a,  b" keeps one leading space.
            if ((' ' == *source))
            {
                source = (source + 1);
            }
        }
        sbyte character;
        do 
        {
            character = *source;
            *name = character;
            name = (name + 1);
            source = (source + 1);
        }
        while ((character != 0));
    }
    
    /// <summary>
    /// Forwards to the two-argument overload with true as the second argument.
    /// </summary>
    internal static int protectApp_checkValidPassword(sbyte* pw)
    {
        return (protectApp_checkValidPassword(pw, true));
    }
    
    /// <summary>
    /// Finds one item in the status area and hides it when flag value 32 in the int at offset 48 is
    /// clear. Returns true only when it hid the item, and false when there is no status area, no
    /// such item, or the flag is already set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HideStatusAreaItem()
    {
        var dialog = mdlDialog_statusAreaGet();
        if ((dialog == null))
        {
            return false;
        }
        // The type and id values are the same ones ShowStatusAreaItem uses, so both act on the
        // same item.
        var item = mdlDialog_itemGetByTypeAndId(dialog, 1735291491, -40013, 0);
        if (((item != null) 
                    && ((*(int*)((byte*)item + 48) & 32) 
                    == 0)))
        {
            // The item's id is read from offset 8 of the item.
            mdlDialog_itemHide(dialog, *(int*)((byte*)item + 8), 1);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Shows the same item only when flag value 32 at offset 48 is set; with no status area or no
    /// such item it does nothing.
    /// </summary>
    internal static void ShowStatusAreaItem()
    {
        var dialog = mdlDialog_statusAreaGet();
        if ((dialog != null))
        {
            var item = mdlDialog_itemGetByTypeAndId(dialog, 1735291491, -40013, 0);
            if (((item != null) 
                        && ((*(int*)((byte*)item + 48) & 32) 
                        != 0)))
            {
                mdlDialog_itemShow(dialog, *(int*)((byte*)item + 8));
            }
        }
    }
    
    /// <summary>
    /// Applies three independent settings. The string at offset 0 is defined as lj when byte 16 is
    /// nonzero, and otherwise lj is deleted at level 4; the string at offset 17 goes to lh under
    /// byte 33 in the same way. Capability 530 is set to byte 34 only when byte 35 is nonzero and
    /// is left alone otherwise.
    /// </summary>
    internal static void ApplyProtectAppPermissions(ProtectAppPermissions* permissions)
    {
        if ((*((byte*)permissions + 16) != 0))
        {
            mdlSystem_defineCfgVar(lj, ((sbyte*)(permissions)), 4);
        }
        else
        {
            mdlSystem_deleteCfgVarAtLevel(lj, 4);
        }
        if ((*((byte*)permissions + 33) != 0))
        {
            mdlSystem_defineCfgVar(lh, ((sbyte*)permissions + 17), 4);
        }
        else
        {
            mdlSystem_deleteCfgVarAtLevel(lh, 4);
        }
        if ((*((byte*)permissions + 35) != 0))
        {
            mdlCapability_set(530u, *((byte*)permissions + 34));
        }
    }
    
    /// <summary>
    /// Tests bit 2 of aex(); a value of 5 (binary 101) gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasPermissionFlagFour()
    {
        return (((aex() >> 2) & 1u) != 0);
    }
    
    /// <summary>
    /// Tests bit 0 of aex(); a value of 6 (binary 110) gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasPermissionFlagOne()
    {
        return ((aex() & 1u) != 0);
    }
    
    /// <summary>
    /// Tests bit 1 of aex(); a value of 6 (binary 110) gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasPermissionFlagTwo()
    {
        return (((aex() >> 1) & 1u) != 0);
    }
    
    /// <summary>
    /// Constructs a handle in place over the iterator's memory and returns the iterator pointer.
    /// </summary>
    internal static Bentley.Ustn.Element.XAttributeIter* ConstructXAttributeIter(Bentley.Ustn.Element.XAttributeIter* iterator, Bentley.IElementRef* elRef, Bentley.Ustn.Element.XAttributeHandlerId handler, uint id)
    {
        ConstructXAttributeHandle(((Bentley.Ustn.Element.XAttributeHandle*)(iterator)), elRef, handler, id);
        return iterator;
    }
    
    /// <summary>
    /// The vector sits 8 bytes into the traverser.
    /// </summary>
    internal static std.Vector* GetNamedViewListOffset(NamedViewListTraverser* traverser)
    {
        return ((std.Vector*)((byte*)traverser + 8));
    }
    
    /// <summary>
    /// No active document gives false; otherwise the result is the document's read-only state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool util_isMasterFileManaged()
    {
        var document = GetActiveDocument(GetSessionManager());
        if ((document == null))
        {
            return false;
        }
        return (IsDocumentReadOnly(document));
    }
    
    /// <summary>
    /// Maps save status codes to message ids: -5000 gives 45, -176 gives 44, -108, 77828 and 81944
    /// give 43, and any other status gives 0.
    /// </summary>
    internal static uint util_mapSaveStatusToMessageID(int status)
    {
        uint p = 0;
        if ((-5000 != status))
        {
            if ((-176 != status))
            {
                if ((((-108 == status) 
                            || (77828 == status)) 
                            || (81944 == status)))
                {
                    p = 43;
                }
            }
            else
            {
                p = 44;
            }
        }
        else
        {
            p = 45;
        }
        return p;
    }
    
    /// <summary>
    /// Returns null when no file by that name is open or when the open file is not protected; only
    /// a protected open file yields its reload context.
    /// </summary>
    internal static IDgnFileLoadContext* GetProtectedReloadContext(char* fileName)
    {
        var file = msDgnFile_getOpenFileByName(fileName, 0);
        if ((file == null))
        {
            return null;
        }
        if ((0 == mdlDgnFileObj_isProtected(file)))
        {
            return null;
        }
        return mdlDgnFileObj_getReloadContext(file);
    }
    
    /// <summary>
    /// Stores the name pointer at offset 0 and a flag at offset 4. Only when the lookup returns
    /// nonzero does it define value at level 4 and set the flag, so EndTemporaryConfigVar deletes
    /// the variable only in that case. The name pointer is stored rather than the text, so it must
    /// stay valid until End runs.
    /// </summary>
    internal static TemporaryConfigurationVariable* BeginTemporaryConfigVar(TemporaryConfigurationVariable* variable, sbyte* name, sbyte* value)
    {
        *(sbyte**)variable = name;
        *((sbyte*)variable + 4) = 0;
        if ((mdlSystem_getCfgVar(null, name, 0) != 0))
        {
            mdlSystem_defineCfgVar(*(sbyte**)variable, value, 4);
            *((sbyte*)variable + 4) = 1;
        }
        return variable;
    }
    
    /// <summary>
    /// Must run on the same structure Begin filled; with the flag clear it leaves the variable
    /// alone.
    /// </summary>
    internal static void EndTemporaryConfigVar(TemporaryConfigurationVariable* variable)
    {
        if ((*((byte*)variable + 4) != 0))
        {
            mdlSystem_deleteCfgVar(*(sbyte**)variable);
        }
    }

    /// <summary>
    /// Saves the current value into a buffer at offset 5, reading up to 1024 bytes, so the
    /// structure needs that much room there. The flag at offset 4 is set when the lookup returns 0.
    /// The new value is then defined at level 4 either way.
    /// </summary>
    internal static TemporaryConfigurationVariableOverride* BeginTemporaryConfigVarOverride(TemporaryConfigurationVariableOverride* variable, sbyte* name, sbyte* value)
    {
        *(sbyte**)variable = name;
        *((sbyte*)variable + 4) = 0;
        // Zeroing the first byte leaves an empty string in the buffer if the lookup writes
        // nothing.
        var originalValue = ((sbyte*)variable + 5);
        *originalValue = 0;
        *((sbyte*)variable + 4) = (sbyte)((mdlSystem_getCfgVar(originalValue, name, 1024) == 0) ? 1 : 0);
        mdlSystem_defineCfgVar(*(sbyte**)variable, value, 4);
        return variable;
    }
    
    /// <summary>
    /// With the flag set it writes the saved text back; otherwise it deletes the variable that
    /// Begin defined.
    /// </summary>
    internal static void EndTemporaryConfigVarOverride(TemporaryConfigurationVariableOverride* variable)
    {
        if ((*((byte*)variable + 4) != 0))
        {
            mdlSystem_defineCfgVar(*(sbyte**)variable, ((sbyte*)variable + 5), 4);
        }
        else
        {
            mdlSystem_deleteCfgVar(*(sbyte**)variable);
        }
    }
    
    /// <summary>
    /// Builds the list starting from the master file that mdlDgnFileObj_getMasterFile returns.
    /// </summary>
    internal static void buildFileListFromActiveModel(Bentley.MicroStation.IModel.SourceFiles* sourceFiles)
    {
        var rootFile = mdlDgnFileObj_getMasterFile();
        buildFileListForDgn(sourceFiles, rootFile);
    }
    
    /// <summary>
    /// AllocateVector with capacity 0 only zeroes the three pointers, giving an empty vector with
    /// no buffer.
    /// </summary>
    internal static std.Vector* InitializeVector(std.Vector* vector)
    {
        AllocateVector(vector, 0u);
        return vector;
    }
    
    internal static void DisposeVector(std.Vector* vector)
    {
        FreeVectorStorage(vector);
    }
    
    /// <summary>
    /// An iterator here is just the element pointer; the first iterator copies the pointer at
    /// offset 4.
    /// </summary>
    internal static std.VectorIterator* GetVectorFirstIterator(std.Vector* vector, std.VectorIterator* result)
    {
        *(int*)result = *(int*)((byte*)vector + 4);
        return result;
    }
    
    /// <summary>
    /// Copies the pointer at offset 8, one past the last element.
    /// </summary>
    internal static std.VectorIterator* GetVectorLastIterator(std.Vector* vector, std.VectorIterator* result)
    {
        *(int*)result = *(int*)((byte*)vector + 8);
        return result;
    }
    
    /// <summary>
    /// A handle holds the named view pointer as its first field, and this dereferences it.
    /// </summary>
    internal static Bentley.Ustn.INamedView* GetNamedViewFromHandle(Bentley.NamedViewSettings* handle)
    {
        return *(Bentley.Ustn.INamedView**)handle;
    }
    
    /// <summary>
    /// Reads the handle pointer stored at the iterator's position.
    /// </summary>
    internal static Bentley.NamedViewSettings* GetHandleFromIterator(std.VectorIterator* iterator)
    {
        return *(Bentley.NamedViewSettings**)iterator;
    }
    
    /// <summary>
    /// Compares the stored element pointers only.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NotEqualIterators(std.VectorIteratorBase* left, std.VectorIteratorBase* _Right)
    {
        return (*(int*)left != *(int*)_Right);
    }
    
    /// <summary>
    /// Capacity is (end - first) / 4 with end at offset 12, and a null first gives 0; first 1000
    /// and end 1020 give 5.
    /// </summary>
    internal static uint GetVectorCapacity(std.Vector* vector)
    {
        var first = *(int*)((byte*)vector + 4);
        int count;
        if ((0 == first))
        {
            count = 0;
        }
        else
        {
            count = ((*(int*)((byte*)vector + 12) - first) 
                        / 4);
        }
        return ((uint)(count));
    }
    
    /// <summary>
    /// Size is (last - first) / 4 with last at offset 8, and a null first gives 0; first 1000 and
    /// last 1012 give 3.
    /// </summary>
    internal static uint GetVectorSize(std.Vector* vector)
    {
        var first = *(int*)((byte*)vector + 4);
        int count;
        if ((0 == first))
        {
            count = 0;
        }
        else
        {
            count = ((*(int*)((byte*)vector + 8) - first) 
                        / 4);
        }
        return ((uint)(count));
    }
    
    /// <summary>
    /// All three pointers are zeroed first, so a zero capacity leaves an empty vector and returns
    /// false. Capacities above 1073741823 go to ThrowNamedViewVectorTooLong because capacity * 4 must fit in 32 bits
    /// (1073741823 * 4 = 4294967292).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AllocateVector(std.Vector* vector, uint _Capacity)
    {
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        *(int*)((byte*)vector + 12) = 0;
        if ((_Capacity == 0))
        {
            return false;
        }
        if ((1073741823 < _Capacity))
        {
            ThrowNamedViewVectorTooLong();
        }
        // last starts at buffer, so size is 0 while capacity is _Capacity; end is buffer plus
        // _Capacity * 4 bytes, so 5 elements give 20 bytes.
        var buffer = AllocateNamedViewSettings(_Capacity, null);
        *(Bentley.NamedViewSettings**)((byte*)vector + 4) = buffer;
        *(Bentley.NamedViewSettings**)((byte*)vector + 8) = buffer;
        *(byte**)((byte*)vector + 12) = ((byte*)buffer + (_Capacity * 4));
        return true;
    }
    
    /// <summary>
    /// Destroys the live elements [first, last), frees the buffer and zeroes all three pointers, so
    /// a second call finds first null and only zeroes them again.
    /// </summary>
    internal static void FreeVectorStorage(std.Vector* vector)
    {
        var first = *(Bentley.NamedViewSettings**)((byte*)vector + 4);
        if ((first != null))
        {
            DestroyVectorRange(first, *(Bentley.NamedViewSettings**)((byte*)vector + 8), (std.StdLockGuard*)vector);
            delete(first);
        }
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        *(int*)((byte*)vector + 12) = 0;
    }
    
    /// <summary>
    /// Fill-constructs _Count copies of _Val from _Ptr and returns _Ptr plus _Count * 4 bytes, the
    /// slot after the last one filled.
    /// </summary>
    internal static Bentley.NamedViewSettings* FillVectorRange(std.Vector* vector, Bentley.NamedViewSettings* _Ptr, uint _Count, Bentley.NamedViewSettings* _Val)
    {
        FillConstructNamedViewSettings(_Ptr, _Count, _Val, (std.StdLockGuard*)vector);
        return ((Bentley.NamedViewSettings*)((byte*)_Ptr + (_Count * 4)));
    }
    
    /// <summary>
    /// Frees the buffer with delete.
    /// </summary>
    internal static void FreeVectorBuffer(std.StdLockGuard* allocator, Bentley.NamedViewSettings* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    
    /// <summary>
    /// Steps 4 bytes per element, destroying each element in order.
    /// </summary>
    internal static void DestroyVectorRange(Bentley.NamedViewSettings* _First, Bentley.NamedViewSettings* _Last, std.StdLockGuard* _Al)
    {
        for (var current = _First; (current != _Last); )
        {
            DestroyNamedViewSettings(current);
            current = ((Bentley.NamedViewSettings*)((byte*)current + 4));
        }
    }
    
    /// <summary>
    /// Forwards to CopyConstructNamedViewSettings with the vector reinterpreted as a StdLockGuard
    /// pointer.
    /// </summary>
    internal static Bentley.NamedViewSettings* CopyVectorRangeForward(std.Vector* vector, Bentley.NamedViewSettings* _First, Bentley.NamedViewSettings* _Last, Bentley.NamedViewSettings* _Ptr)
    {
        return (CopyConstructNamedViewSettings(_First, _Last, _Ptr, (std.StdLockGuard*)vector));
    }
    
    /// <summary>
    /// Assigns _Val to each element of [_First, _Last), 4 bytes at a time.
    /// </summary>
    internal static void FillVectorElements(Bentley.NamedViewSettings* _First, Bentley.NamedViewSettings* _Last, Bentley.NamedViewSettings* _Val)
    {
        for (; (_First != _Last); )
        {
            AssignNamedViewSettings(_First, _Val);
            _First = ((Bentley.NamedViewSettings*)((byte*)_First + 4));
        }
    }
    
    /// <summary>
    /// Assigns from the back, 4 bytes per step, so a destination that overlaps the later part of
    /// the source is read before it is overwritten. Returns the lowest element written.
    /// </summary>
    internal static Bentley.NamedViewSettings* CopyVectorRangeBackward(Bentley.NamedViewSettings* _First, Bentley.NamedViewSettings* _Last, Bentley.NamedViewSettings* _Dest, std.random_access_iterator_tag iteratorCategory, std._Nonscalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeCategory)
    {
        for (; (_First != _Last); )
        {
            _Last = ((Bentley.NamedViewSettings*)((byte*)_Last - 4));
            _Dest = ((Bentley.NamedViewSettings*)((byte*)_Dest - 4));
            AssignNamedViewSettings(_Dest, _Last);
        }
        return _Dest;
    }
    
    /// <summary>
    /// Copy-constructs _Val at _Ptr, and a null _Ptr counts as done. If construction throws, the
    /// finally block calls delete on the target and its place before the exception continues.
    /// </summary>
    internal static void ConstructVectorElement(Bentley.NamedViewSettings* _Ptr, Bentley.NamedViewSettings* _Val)
    {
        Bentley.NamedViewSettings* target;
        void* place = _Ptr;
        target = _Ptr;
        var constructed = false;
        try
        {
            if ((_Ptr == null))
            {
                constructed = true;
            }
            else
            {
                ConstructNamedViewSettingsCopy(_Ptr, _Val);
                constructed = true;
            }
        }
        finally
        {
            if ((constructed == false))
            {
                delete(target, place);
            }
        }
    }
    
    /// <summary>
    /// Zeroes the first 48 bytes as twelve 4-byte ints and returns the manager.
    /// </summary>
    internal static Bentley.MicroStation.IModel.CallbackManager* InitializeCallbackManager(Bentley.MicroStation.IModel.CallbackManager* manager)
    {
        for (var offset = 0; (offset < 48); offset = (offset + 4))
        {
            *(int*)((byte*)manager + offset) = 0;
        }
        return manager;
    }
    
    /// <summary>
    /// Resets the name string at offset 32 of the publish options.
    /// </summary>
    internal static void ReleasePublishOptionsName(Bentley.MicroStation.IModel.PublishOptions* options)
    {
        ResetString((Bentley.WString*)((byte*)options + 32));
    }
    
    /// <summary>
    /// The protection options start at offset 4 of PackageOptions and are passed to aho.
    /// </summary>
    internal static void ReleasePackageProtection(Bentley.MicroStation.IModel.PackageOptions* options)
    {
        aho((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)options + 4));
    }
    
    /// <summary>
    /// Initializes the record vector in place over the source-files structure and returns the same
    /// pointer.
    /// </summary>
    internal static Bentley.MicroStation.IModel.SourceFiles* InitializeSourceFiles(Bentley.MicroStation.IModel.SourceFiles* sourceFiles)
    {
        InitializeRecordVector((std.ForeignReaderStream*)sourceFiles);
        return sourceFiles;
    }
    
    /// <summary>
    /// Releases the record vector that InitializeSourceFiles set up over the same memory.
    /// </summary>
    internal static void ReleaseSourceFiles(Bentley.MicroStation.IModel.SourceFiles* sourceFiles)
    {
        ReleaseRecordVector((std.ForeignReaderStream*)sourceFiles);
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Is64BitProcess()
    {
        // An 8-byte pointer decides at once; with 4-byte pointers the answer rests on IsRunningUnderWow64.
        if (((IntPtr.Size == 8) 
                    || ((IntPtr.Size == 4) 
                    && IsRunningUnderWow64())))
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Collects subfolders of location whose names start with "ItgDgnDbImporter " (case ignored)
    /// and whose remainder matches the version pattern. The pattern comes from the
    /// DgnDbImporter_VersionRegex variable and falls back to "^1\.5$" when that expands empty.
    /// Under the default, "ItgDgnDbImporter 1.5" yields Version 1.5 and "ItgDgnDbImporter 1.6" is
    /// skipped. A missing location gives an empty list.
    /// </summary>
    internal static List<DgnDbImporterFolder> GetImporterFolders(string location)
    {
        string value = Bentley.Internal.MicroStation.Environment.ExpandVariable("DgnDbImporter_VersionRegex");
        string version;
        if (!string.IsNullOrEmpty(value))
        {
            version = value;
        }
        else
        {
            version = "^1\\.5$";
        }
        Regex versionRegex = new Regex(version, RegexOptions.CultureInvariant);
        string prefix = "ItgDgnDbImporter ";
        List<DgnDbImporterFolder> folders = new List<DgnDbImporterFolder>();
        if (!Directory.Exists(location))
        {
            return folders;
        }
        string[] directories = Directory.GetDirectories(location);
        for (int i = 0; i < directories.Length; i++)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(directories[i]);
            if (directoryInfo.Name.StartsWith(prefix, System.StringComparison.OrdinalIgnoreCase))
            {
                // Removing exactly prefix.Length characters leaves the version text, which must
                // also parse as a System.Version.
                string versionString = directoryInfo.Name.Remove(0, prefix.Length);
                if (versionRegex.IsMatch(versionString))
                {
                    DgnDbImporterFolder importerFolder = new DgnDbImporterFolder();
                    importerFolder.Location = directoryInfo.FullName;
                    importerFolder.Version = new System.Version(versionString);
                    folders.Add(importerFolder);
                }
            }
        }
        return folders;
    }
    
    /// <summary>
    /// Gathers importer folders under a fixed subfolder of the program-files roots and returns the
    /// location with the highest version, or null when none are found.
    /// </summary>
    internal static string DetermineImporterPath()
    {
        List<DgnDbImporterFolder> importerFolders = new List<DgnDbImporterFolder>();
        // With 4-byte pointers, ProgramFiles is scanned, and ProgramW6432 is added only when
        // Is64BitProcess reports true, which in this branch rests on IsRunningUnderWow64. With
        // 8-byte pointers, ProgramFiles(x86) and then ProgramFiles are scanned.
        if ((System.IntPtr.Size == 4))
        {
            importerFolders.AddRange(GetImporterFolders(Path.Combine(Environment.GetEnvironmentVariable("ProgramFiles"), "Bentley")));
            if (Is64BitProcess())
            {
                importerFolders.AddRange(GetImporterFolders(Path.Combine(Environment.GetEnvironmentVariable("ProgramW6432"), "Bentley")));
            }
        }
        else
        {
            importerFolders.AddRange(GetImporterFolders(Path.Combine(Environment.GetEnvironmentVariable("ProgramFiles(x86)"), "Bentley")));
            importerFolders.AddRange(GetImporterFolders(Path.Combine(Environment.GetEnvironmentVariable("ProgramFiles"), "Bentley")));
        }
        if ((0 == importerFolders.Count))
        {
            return null;
        }
        DgnDbImporterFolder latestVersionFolder = importerFolders[0];
        // Because the test is >=, a later folder wins a tie; with 1.5 found under both roots, the
        // one scanned second is returned.
        foreach (DgnDbImporterFolder entry in importerFolders)
        {
            if ((0 <= entry.Version.CompareTo(latestVersionFolder.Version)))
            {
                latestVersionFolder = entry;
            }
        }
        return latestVersionFolder.Location;
    }
    
    /// <summary>
    /// Returns false without comparing anything when the byte at offset 19 of the publisher is
    /// zero. Otherwise the metadata is read as a null-terminated wide string into a managed string,
    /// and the comparison, including setting isTransformationMetadataExists, is left to
    /// IsTransformationMetadataDifferent.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsTransformationMetadataChanged(Bentley.MicroStation.IModel.IModelPublisher* publisher, char* sourceFileName, char* imodelFileName, char* transformationMetadata, bool* isTransformationMetadataExists)
    {
        if ((*((byte*)publisher + 19) == 0))
        {
            return false;
        }
        return (Bentley.MicroStation.IModel.PublishDgnUtils.IsTransformationMetadataDifferent(sourceFileName, imodelFileName, new string(transformationMetadata), isTransformationMetadataExists));
    }
}
