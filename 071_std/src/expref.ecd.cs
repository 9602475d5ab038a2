/*
 * Low-level helpers that act on native objects through raw pointers and fixed byte offsets. They
 * cover wide strings, file name buffers, element handles, package options, record and pointer
 * vectors, and tree nodes. The string routines share one layout: a length int at offset 20, a
 * capacity int at offset 24, and at offset 4 either up to eight inline chars (capacity below 8) or
 * a heap pointer (capacity 8 or more). Higher-level helpers such as AssignSubstring,
 * AppendSubstring and EraseSubstring all go through ResizeString and ResetBuffer, so those two
 * control when storage moves between the inline and heap forms. The embedded-file loops walk the
 * entry vector backward in 76-byte steps and stop at the first nonzero status.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void delete(void* p, void* s)
    {
    }

    /// <summary>
    /// The attribute node starts 4 bytes into the handle. Only that node is released; the first 4
    /// bytes are left as they are.
    /// </summary>
    internal static unsafe void DisposeAttributeHandle(Bentley.Ustn.Element.XAttributeHandle* p)
    {
        ReleaseXAttributeNode((Bentley.Ustn.Element.XAttributeHandle.Node*)((byte*)p + 4));
    }

    /// <summary>
    /// Sets the string to the empty inline state (capacity 7, length 0) and returns the same
    /// pointer, so the call can be chained.
    /// </summary>
    internal static unsafe Bentley.WString* InitializeEmptyString(Bentley.WString* p)
    {
        InitializeBasicString((std.BasicWString*)p);
        return p;
    }

    internal static unsafe Bentley.WString* AssignStringFromChars(Bentley.WString* p, char* @in)
    {
        InitializeFromChars((std.BasicWString*)p, @in);
        return p;
    }

    /// <summary>
    /// The size limit passed on for conversion is chosen here. When maxOutBytes is 0 it comes from
    /// the string's own length at offset 20: 2 bytes per char plus 2 for a terminator. For example,
    /// a length of 5 gives 5*2+2 = 12. Any other value is passed through unchanged.
    /// </summary>
    internal static unsafe sbyte* CopyStringToNarrow(Bentley.WString* p, sbyte* @out, int maxOutBytes)
    {
        uint s;
        if (0 == maxOutBytes)
        {
            s = (uint)(*(int*)((byte*)p + 20) * 2 + 2);
        }
        else
        {
            s = (uint)maxOutBytes;
        }

        char* t = GetStringPointer((std.BasicWString*)p);
        return MSWCharToChar(@out, t, s);
    }

    /// <summary>
    /// Passing built=true with size 0 hands any heap buffer to memutil_free, then returns the
    /// string to the empty inline state.
    /// </summary>
    internal static unsafe void ResetString(Bentley.WString* p) { ResetBuffer((std.BasicWString*)p, true, 0u); }

    /// <summary>
    /// The int at offset 8 of an entry is the same field the embedded-file loops read as the entry
    /// id.
    /// </summary>
    internal static unsafe uint GetEntrySize(Bentley.EmbeddedFileEntry* p) { return (uint)*(int*)((byte*)p + 8); }

    /// <summary>
    /// The entry's name is a wide string stored inline at offset 32. It is read through the same
    /// inline/heap check as every other string here.
    /// </summary>
    internal static unsafe char* GetEntryName(Bentley.EmbeddedFileEntry* p)
    {
        return GetStringPointer((std.BasicWString*)((byte*)p + 32));
    }

    internal static unsafe char* GetPackageNamePointer(Bentley.DgnFile* p) { return (char*)*(int*)((byte*)p + 2276); }

    /// <summary>
    /// Sets or clears bit 32 of the flags word at offset 800 (16 + 784). Then, whichever way the
    /// flag went, it sets bit 1 of the int at offset 1596 and zeroes the int at offset 2300.
    /// </summary>
    internal static unsafe void SetIModelFlag(Bentley.DgnFile* p, [MarshalAs(UnmanagedType.U1)] bool isIModel)
    {
        int* flags = (int*)((byte*)p + 16 + 784);
        if (isIModel)
            *flags |= 32;
        else
            *flags &= ~32;
        *(int*)((byte*)p + 1596) |= 1;
        *(int*)((byte*)p + 2300) = 0;
    }

    internal static unsafe Bentley.MSFileNameW* SetFileNameWide(Bentley.MSFileNameW* p, char* name)
    {
        AssignFileNameWide(p, name);
        return p;
    }

    /// <summary>
    /// A null name leaves an empty string by zeroing the first char.
    /// </summary>
    internal static unsafe void AssignFileNameWide(Bentley.MSFileNameW* p, char* name)
    {
        // wcsncpy copies at most 256 chars and adds no terminator when the source is that long or
        // longer. The zero written 510 bytes past the returned start (char index 255) therefore
        // caps the stored name at 255 chars plus terminator.
        if (name != null)
        {
            *(short*)((byte*)wcsncpy((char*)p, name, 256u) + 510) = 0;
        }
        else
        {
            *(short*)p = 0;
        }
    }

    /// <summary>
    /// Converts wide to narrow straight into the file name buffer, with 256 as the size limit for
    /// the conversion.
    /// </summary>
    internal static unsafe Bentley.MSFileNameA* SetFileNameNarrow(Bentley.MSFileNameA* p, char* name)
    {
        MSWCharToChar((sbyte*)p, name, 256u);
        return p;
    }

    /// <summary>
    /// The wide file name buffer is read directly as a char string, so it must already be
    /// terminated.
    /// </summary>
    internal static unsafe Bentley.MSFileNameA* ConvertFileName(Bentley.MSFileNameA* p, Bentley.MSFileNameW* from)
    {
        MSWCharToChar((sbyte*)p, (char*)from, 256u);
        return p;
    }

    /// <summary>
    /// The narrow counterpart of AssignFileNameWide. strncpy copies up to 256 bytes and byte 255 is
    /// then forced to zero, so a long name is cut to 255 bytes. A null name leaves an empty buffer.
    /// </summary>
    internal static unsafe void AssignFileNameNarrow(Bentley.MSFileNameA* p, sbyte* name)
    {
        if (name != null)
        {
            *(sbyte*)((byte*)strncpy((sbyte*)p, name, 256u) + 255) = 0;
        }
        else
        {
            *(sbyte*)p = 0;
        }
    }

    /// <summary>
    /// The buffer itself holds the text, so its address is the string.
    /// </summary>
    internal static unsafe sbyte* GetFileNameBytes(Bentley.MSFileNameA* p)
    {
        return (sbyte*)p;
    }

    /// <summary>
    /// Copies all of s into p through AssignFromBasicString, which first resets p to the empty
    /// inline state.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Bentley.WString* AssignString(Bentley.WString* p, Bentley.WString* s)
    {
        AssignFromBasicString((std.BasicWString*)p, (std.BasicWString*)s);
        return p;
    }

    /// <summary>
    /// The byte at offset 21 decides whether the descriptor chain is freed here. When it is zero,
    /// only the pointer at offset 12 is dropped. The flag is cleared after freeing, and the pointer
    /// is zeroed in both cases, so a second call does nothing.
    /// </summary>
    internal static unsafe void ReleaseElementDescriptor(Bentley.Ustn.Element.ElemHandle* p)
    {
        int* descriptor = (int*)((byte*)p + 12);
        if (0 != *descriptor)
        {
            if (0 != *((byte*)p + 21))
            {
                mdlElmdscr_freeAll((msElementDescr**)descriptor);
                *((byte*)p + 21) = 0;
            }
            *descriptor = 0;
        }
    }

    /// <summary>
    /// The order matters: the descriptor is released first. The disposal step runs only when the
    /// int at offset 4 is nonzero, and ClearElementHandle always runs last.
    /// </summary>
    internal static unsafe void ResetElementHandle(Bentley.Ustn.Element.ElemHandle* p)
    {
        ReleaseElementDescriptor(p);
        if (0 != *(int*)((byte*)p + 4)) { DisposeElemHandle(p); }
        ClearElementHandle(p);
    }

    /// <summary>
    /// Writes the whole handle field by field: element ref at 0, zero at 4, model ref at 8, no
    /// descriptor at 12, zero at 16, and a zero owner byte at 21.
    /// </summary>
    internal static unsafe void InitializeElementHandle(Bentley.Ustn.Element.ElemHandle* p, Bentley.IElementRef* elRef, Bentley.Ustn.DgnModelRef* modelRef)
    {
        *(int*)p = (int)elRef;
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = (int)modelRef;
        *(int*)((byte*)p + 12) = 0;
        int t;
        // The byte at offset 20 records whether a non-null element ref was supplied, 1 or 0.
        if (null == elRef)
        {
            t = 0;
        }
        else
        {
            t = 1;
        }

        *((byte*)p + 20) = (byte)t;
        *((byte*)p + 21) = 0;
        *(int*)((byte*)p + 16) = 0;
    }

    /// <summary>
    /// An edit handle is started exactly like a plain element handle, using the same layout and
    /// offsets.
    /// </summary>
    internal static unsafe Bentley.Ustn.Element.EditElemHandle* InitializeEditHandle(Bentley.Ustn.Element.EditElemHandle* p, Bentley.IElementRef* elRef, Bentley.Ustn.DgnModelRef* modelRef)
    {
        InitializeElementHandle((Bentley.Ustn.Element.ElemHandle*)p, elRef, modelRef);
        return p;
    }

    internal static unsafe void ResetEditHandle(Bentley.Ustn.Element.EditElemHandle* p) { ResetElementHandle((Bentley.Ustn.Element.ElemHandle*)p); }

    /// <summary>
    /// Through AssignSubstring with offset 0 and count uint.MaxValue, p's contents are replaced by
    /// all of s; the count is clamped to s's length.
    /// </summary>
    internal static unsafe Bentley.WString* AppendString(Bentley.WString* p, Bentley.WString* s)
    {
        AssignSubstring((std.BasicWString*)p, (std.BasicWString*)s, 0u, uint.MaxValue);
        return p;
    }

    /// <summary>
    /// The buffer is made empty before the copy. A null filename therefore leaves it empty, and
    /// RemoveTemporaryFile will then delete nothing.
    /// </summary>
    internal static unsafe TemporaryFileRemover* InitializeFileRemover(TemporaryFileRemover* p, sbyte* filename)
    {
        *(sbyte*)p = 0;
        AssignFileNameNarrow((Bentley.MSFileNameA*)p, filename);
        return p;
    }

    internal static unsafe void RemoveTemporaryFile(TemporaryFileRemover* p)
    {
        // Nothing is deleted for a null remover or one whose name begins with a zero byte.
        if (null != p && 0 != *(sbyte*)p)
            fileOps_deleteFile((sbyte*)p);
    }

    /// <summary>
    /// The int at offset 8 is used as a Win32 file handle. GetFileSizeEx returns zero on failure,
    /// which maps to ERROR; otherwise the size is written through size and SUCCESS is returned.
    /// </summary>
    internal static unsafe int GetEmbeddedFileSize(ExternalElementEmbedList.ExternalElementEmbedder* p, ulong* size)
    {
        BentleyStatus s;
        if (0 == GetFileSizeEx(*(int*)((byte*)p + 8), (_LARGE_INTEGER*)size))
        {
            s = BentleyStatus.ERROR;
        }
        else
        {
            s = BentleyStatus.SUCCESS;
        }

        return (int)s;
    }

    internal static unsafe void ReadEmbeddedBytes(ExternalElementEmbedList.ExternalElementEmbedder* p, void* buffer, uint count, uint* bytesRead)
    {
        // Reads through the same handle at offset 8, with no OVERLAPPED structure. The count
        // actually read is written to bytesRead.
        ReadFile(*(int*)((byte*)p + 8), buffer, count, bytesRead, null);
    }

    internal static unsafe IStream* GetEmbeddedStream(ExternalElementEmbedList.ExternalElementEmbedder* p) { return null; }

    internal static unsafe void ReleaseEmbedFileInfo(ExternalElementEmbedList.EmbedFileInfo* p) { ReleaseRecords((std.ForeignReaderStream*)p); }

    /// <summary>
    /// A zero capacity makes AllocateRemovers zero all three pointers and allocate nothing, so the
    /// list starts empty.
    /// </summary>
    internal static unsafe TemporaryRemoverList* InitializeRemoverList(TemporaryRemoverList* p)
    {
        AllocateRemovers((std.RemoverAllocator*)p, 0u);
        return p;
    }

    /// <summary>
    /// Walks the entry vector from the last entry to the first. Only entries whose name at offset
    /// 32 is a supported format are passed on. An empty list, or one with no supported entries,
    /// returns 0.
    /// </summary>
    internal static unsafe int removeEmbeddedFiles(Bentley.DgnFile* packageFile, Bentley.EmbeddedFileList* embeddedFileList)
    {
        int i;
        int status = 0;
        for (i = (int)GetEntryCount((std.EntryVector*)embeddedFileList) - 1; i >= 0; i--)
        {
            // The data pointer sits at offset 4 of the list and entries are 76 bytes apart. Entry
            // i is at data + i*76; for example, entry 2 starts 152 bytes in.
            Bentley.EmbeddedFileEntry* entry = (Bentley.EmbeddedFileEntry*)((byte*)*(int*)((byte*)embeddedFileList + 4) + i * 76);

            if (util_isSupportedFileFormat(GetStringPointer((std.BasicWString*)((byte*)entry + 32))))
            {
                uint id = (uint)*(int*)((byte*)entry + 8);
                status = GetFileFlagsByIndex(packageFile, id);

                // The first nonzero status stops the loop and is returned. Earlier entries, at
                // lower indexes, are then not visited.
                if (0 != status)
                    break;
            }
        }

        return status;
    }

    /// <summary>
    /// Walks the entries backward, as removeEmbeddedFiles does. For each supported entry it takes
    /// the replacement file at the same index i from filesToReimport. The entry is extracted only
    /// when that file validates with a result of 1.
    /// </summary>
    internal static unsafe int importEmbeddedFiles(Bentley.DgnFile* packageFile, Bentley.EmbeddedFileList* embeddedFileList, Bentley.FilesToEmbedList* filesToReimport)
    {
        int i;
        int status = 0;

        for (i = (int)GetEntryCount((std.EntryVector*)embeddedFileList) - 1; i >= 0; i--)
        {
            Bentley.EmbeddedFileEntry* entry = (Bentley.EmbeddedFileEntry*)((byte*)*(int*)((byte*)embeddedFileList + 4) + i * 76);
            if (util_isSupportedFileFormat(GetStringPointer((std.BasicWString*)((byte*)entry + 32))))
            {
                char* changedFilename = GetFileToEmbedName(filesToReimport, (uint)i);
                if (1 == dgnFileObj_validateFile(0, null, null, null, null, null, changedFilename))
                {
                    status = ExtractEmbeddedFile(packageFile, entry, changedFilename);

                    // The loop stops at the first failed extraction; a skipped or invalid file
                    // does not change status.
                    if (0 != status)
                        break;
                }
            }
        }

        return status;
    }

    /// <summary>
    /// The model ref is stored at offset 40 before anything else runs. It stays there even when the
    /// cache lookup fails and ERROR is returned.
    /// </summary>
    internal static unsafe int RetargetToModel(EmbeddedFileRetargetter* p, Bentley.Ustn.DgnModelRef* modelRef)
    {
        *(int*)((byte*)p + 40) = (int)modelRef;
        Bentley.DgnCache* cache = mdlModelRef_getCache(modelRef);
        if (null == cache) return (int)BentleyStatus.ERROR;

        // The first list, with the EOF of cache section 2, is retargeted with false. The second
        // list, with section 4 and true, runs only when the first returns 0.
        int status = RetargetElementList(p, GetCacheElementList(cache), dgnCache_getEOF(cache, (DgnCacheSections)2), false);
        if (0 != status)
            return status;

        return RetargetElementList(p, GetCacheElementListCopy(cache), dgnCache_getEOF(cache, (DgnCacheSections)4), true);
    }

    internal static unsafe void ReleaseAttributeIterator(Bentley.Ustn.Element.XAttributeIter* p) { DisposeAttributeHandle((Bentley.Ustn.Element.XAttributeHandle*)p); }

    internal static unsafe ExternalElementEmbedList* InitializeEmbedList(ExternalElementEmbedList* p)
    {
        ResetEmbedList((std.EmbedListVector*)p);
        return p;
    }

    internal static unsafe void ReleaseEmbedList(ExternalElementEmbedList* p) { ReleaseEmbedTree((std.EmbedTree*)p); }

    /// <summary>
    /// The files-to-embed list is held at offset 12 of the retargetter.
    /// </summary>
    internal static unsafe void ReleaseFilesToEmbed(EmbeddedFileRetargetter* p) { ClearFilesToEmbed((Bentley.FilesToEmbedList*)((byte*)p + 12)); }

    /// <summary>
    /// The package file is released whether the save succeeds or fails. The save's own status is
    /// returned; only a failed open returns ERROR.
    /// </summary>
    internal static unsafe int SaveUnprotectedPackage(bool* anyExternalRastersRemain, char* filename, Bentley.Ustn.MSDocument* targetDocument, Bentley.Ustn.MSDocument* fileSystemPackageDocument)
    {
        Bentley.DgnFile* packageFile = util_openDgnFile(filename, true, false);
        if (null == packageFile)
            return (int)BentleyStatus.ERROR;

        int status = packageFile_saveUnprotectedFileAndEmbedReferences(anyExternalRastersRemain, packageFile, targetDocument, fileSystemPackageDocument);
        msDgnFile_release(packageFile);

        return status;
    }

    internal static unsafe void ReleaseNodeContainer(std.NodeContainer* p) { ReleaseContainer((std.Container*)p); }

    /// <summary>
    /// The byte at offset 0 of the options holds this flag. Protection settings start at offset 4,
    /// and every accessor below forwards there.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetPackageFlag(Bentley.MicroStation.IModel.PackageOptions* p) { return *(byte*)p != 0; }

    internal static unsafe void SetPackageFlag(Bentley.MicroStation.IModel.PackageOptions* p, [MarshalAs(UnmanagedType.U1)] bool option) { *(bool*)p = option; }

    internal static unsafe int SetLicenseType(Bentley.MicroStation.IModel.PackageOptions* p, Bentley.MicroStation.IModel.LicenseType licenseType)
    {
        return SetLicenseType((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)p + 4), licenseType);
    }

    internal static unsafe Bentley.MicroStation.IModel.LicenseType GetLicenseType(Bentley.MicroStation.IModel.PackageOptions* p)
    {
        return GetLicenseType((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)p + 4));
    }

    internal static unsafe void SetCanExport(Bentley.MicroStation.IModel.PackageOptions* p, [MarshalAs(UnmanagedType.U1)] bool canExport)
    {
        SetCanExport((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)p + 4), canExport);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetCanExport(Bentley.MicroStation.IModel.PackageOptions* p)
    {
        return GetCanExport((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)p + 4));
    }

    internal static unsafe void SetCanPrint(Bentley.MicroStation.IModel.PackageOptions* p, [MarshalAs(UnmanagedType.U1)] bool canPrint)
    {
        SetCanPrint((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)p + 4), canPrint);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetCanPrint(Bentley.MicroStation.IModel.PackageOptions* p)
    {
        return GetCanPrint((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)p + 4));
    }

    internal static unsafe int SetPassword(Bentley.MicroStation.IModel.PackageOptions* p, sbyte* password)
    {
        return SetPackagePassword((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)p + 4), password);
    }

    internal static unsafe sbyte* GetPassword(Bentley.MicroStation.IModel.PackageOptions* p)
    {
        return GetPackagePassword((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)p + 4));
    }

    internal static unsafe int SetCertificate(Bentley.MicroStation.IModel.PackageOptions* p, char* certificateName, char* recipient)
    {
        return SetPackageCertificate((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)p + 4), certificateName, recipient);
    }

    /// <summary>
    /// The certificate name is read back through GetFileNameText on the protection block at offset
    /// 4.
    /// </summary>
    internal static unsafe char* GetCertificateName(Bentley.MicroStation.IModel.PackageOptions* p)
    {
        return GetFileNameText((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)p + 4));
    }

    /// <summary>
    /// The recipient is read back through GetDescriptionText on the same block.
    /// </summary>
    internal static unsafe char* GetRecipient(Bentley.MicroStation.IModel.PackageOptions* p)
    {
        return GetDescriptionText((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)p + 4));
    }

    internal static unsafe int SetExpiration(Bentley.MicroStation.IModel.PackageOptions* p, char* expiration)
    {
        return SetPackageExpiration((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)p + 4), expiration);
    }

    /// <summary>
    /// The expiration is read back through GetAuthorText on the same block.
    /// </summary>
    internal static unsafe char* GetExpiration(Bentley.MicroStation.IModel.PackageOptions* p)
    {
        return GetAuthorText((Bentley.MicroStation.IModel.PackageProtectionOptions*)((byte*)p + 4));
    }

    /// <summary>
    /// Capacity 7 with length 0 marks the inline form, so the chars live in the buffer at offset 4
    /// and no heap block is owned.
    /// </summary>
    internal static unsafe std.BasicWString* InitializeBasicString(std.BasicWString* p)
    {
        *(int*)((byte*)p + 24) = 7;
        SetStringLength(p, 0u);
        return p;
    }

    /// <summary>
    /// Starts from the empty inline state, then copies the null-terminated chars, sized by
    /// GetWideTextLength.
    /// </summary>
    internal static unsafe std.BasicWString* InitializeFromChars(std.BasicWString* p, char* _Ptr)
    {
        *(int*)((byte*)p + 24) = 7;
        SetStringLength(p, 0u);
        AssignChars(p, _Ptr);
        return p;
    }

    /// <summary>
    /// Starts from the empty inline state, then copies all of _Right. AssignSubstring clamps the
    /// uint.MaxValue count to _Right's length.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.BasicWString* AssignFromBasicString(std.BasicWString* p, std.BasicWString* _Right)
    {
        *(int*)((byte*)p + 24) = 7;
        SetStringLength(p, 0u);
        AssignSubstring(p, _Right, 0u, uint.MaxValue);
        return p;
    }

    /// <summary>
    /// Hands any heap buffer to memutil_free and leaves an empty inline string.
    /// </summary>
    internal static unsafe void ReleaseBasicString(std.BasicWString* p) { ResetBuffer(p, true, 0u); }

    internal static unsafe std.BasicWString* AppendChars(std.BasicWString* p, char* _Ptr)
    {
        return AppendCharsToString(p, _Ptr);
    }

    internal static unsafe std.BasicWString* AssignChars(std.BasicWString* p, char* _Ptr)
    {
        return AssignChars(p, _Ptr, GetWideTextLength(_Ptr));
    }

    internal static unsafe char* GetStringData(std.BasicWString* p)
    {
        return GetStringPointer(p);
    }

    /// <summary>
    /// Acts only when the current length is at most the requested capacity and the capacity is not
    /// already that value. The length is saved first because ResizeString with trim may shorten it,
    /// and it is restored when ResizeString reports a nonzero size. For example, length 3 and
    /// request 20 grow the buffer while keeping length 3.
    /// </summary>
    internal static unsafe void ReserveCapacity(std.BasicWString* p, uint _Newcap)
    {
        uint s = (uint)*(int*)((byte*)p + 20);
        if (s <= _Newcap
            && *(int*)((byte*)p + 24) != (int)_Newcap)
        {	// something to do, check and reallocate
            uint t = s;
            if (ResizeString(p, _Newcap, true))
                SetStringLength(p, t);
        }
    }

    internal static unsafe std.ForeignReaderStream* InitializeRecordVector(std.ForeignReaderStream* p)
    {
        AllocateRecords(p, 0u);
        return p;
    }

    internal static unsafe void ReleaseRecordVector(std.ForeignReaderStream* p) { ReleaseRecords(p); }

    /// <summary>
    /// An iterator is just a pointer, so begin copies the first-element pointer at offset 4.
    /// </summary>
    internal static unsafe std.RecordIterator* GetBeginIterator(std.ForeignReaderStream* p, std.RecordIterator* s)
    {
        *(int*)s = *(int*)((byte*)p + 4);
        return s;
    }

    /// <summary>
    /// End copies the one-past-last pointer at offset 8.
    /// </summary>
    internal static unsafe std.RecordIterator* GetEndIterator(std.ForeignReaderStream* p, std.RecordIterator* s)
    {
        *(int*)s = *(int*)((byte*)p + 8);
        return s;
    }

    /// <summary>
    /// The count is the byte distance from begin (offset 4) to end (offset 8), divided by the
    /// 76-byte entry size. A null begin means 0. For example, end - begin = 228 gives 3.
    /// </summary>
    internal static unsafe uint GetEntryCount(std.EntryVector* p)
    {
        uint s = (uint)*(int*)((byte*)p + 4);
        int t;
        if (s == 0u)
            t = 0;
        else
            t = (*(int*)((byte*)p + 8) - (int)s) / 76;

        return (uint)t;
    }

    /// <summary>
    /// Same pattern for 4-byte elements: the byte distance shifted right by 2. For example, a
    /// distance of 12 gives 3.
    /// </summary>
    internal static unsafe uint GetIndexCount(std.IndexVector* p)
    {
        uint s = (uint)*(int*)((byte*)p + 4);
        int t;
        if (s == 0u)
            t = 0;
        else
            t = *(int*)((byte*)p + 8) - (int)s >> 2;

        return (uint)t;
    }

    /// <summary>
    /// The first int of the entry is the document pointer; HasValue and IsEmpty test this same
    /// field.
    /// </summary>
    internal static unsafe Bentley.Ustn.MSDocument* GetDocument(Bentley.DocumentEntry* p) { return (Bentley.Ustn.MSDocument*)*(int*)p; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValue(Bentley.DocumentEntry* p)
    {
        return 0 != *(int*)p;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmpty(Bentley.DocumentEntry* p)
    {
        return 0 == *(int*)p;
    }

    /// <summary>
    /// Increments the int at offset 4 and returns the new value.
    /// </summary>
    internal static unsafe uint IncrementCounter(Bentley.ReferenceCounter* p)
    {
        *(int*)((byte*)p + 4) = *(int*)((byte*)p + 4) + 1;
        return (uint)*(int*)((byte*)p + 4);
    }

    internal static unsafe std.EmbedListVector* ResetEmbedList(std.EmbedListVector* p)
    {
        InitializeEmbedTree((std.EmbedTree*)p);
        return p;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSameValue(std.HandleComparer* p, std.HandleComparer* _Right)
    {
        return *(int*)p != *(int*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqualEmbedConstIterator(std.EmbedTree.const_iterator* p, std.EmbedTree.const_iterator* _Right)
    {
        return *(int*)p != *(int*)_Right;
    }

    internal static unsafe void ReleaseRemoverVector(std.RemoverAllocator* p) { ReleaseRemovers(p); }

    internal static unsafe std.NodeContainer* ResetNodeContainer(std.NodeContainer* p)
    {
        InitializeContainer((std.Container*)p);
        return p;
    }

    internal static unsafe std.Container.iterator* GetNodeTreeBegin(std.Container* p, std.Container.iterator* s)
    {
        *(int*)s = *(int*)((byte*)p + 4);
        return s;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreMapIteratorsEqual(std.MapIterator* p, std.MapIterator* _Right)
    {
        return *(int*)p != *(int*)_Right;
    }

    /// <summary>
    /// Node iterators hold only a node pointer, so equality compares those pointers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreNodeIteratorsEqual(std.Container.const_iterator* p, std.Container.const_iterator* _Right)
    {
        return *(int*)p == *(int*)_Right;
    }

    /// <summary>
    /// An offset past _Right's length calls ResetNativeState. The count is then clamped to the
    /// chars left after _Roff. For example, _Right "abcdef" with _Roff 2 and _Count 10 clamps to 4.
    /// </summary>
    internal static unsafe std.BasicWString* AppendSubstring(std.BasicWString* p, std.BasicWString* _Right, uint _Roff, uint _Count)
    {
        if ((uint)*(int*)((byte*)_Right + 20) < _Roff)
            ResetNativeState();

        uint s = (uint)*(int*)((byte*)_Right + 20) - _Roff;
        if (s < _Count)
            _Count = s;

        uint size = (uint)*(int*)((byte*)p + 20);
        // The new length size + _Count is checked against uint overflow, and FlushNativeLog is
        // called when it would wrap.
        if (uint.MaxValue - size <= _Count
            || size + _Count < size)
            FlushNativeLog();

        if (0u < _Count)
        {	// there is data to copy, do it
            // ResizeString may move the chars to a new heap buffer. The copy therefore reads the
            // old length and the buffer pointer only after it returns, writing at the old end with
            // room equal to capacity minus old length. For example, length 3 plus 4 chars gives a
            // new length of 7.
            s = (uint)*(int*)((byte*)p + 20) + _Count;
            if (ResizeString(p, s, false))
            {	// nonempty append, copy and ensure null-terminated
                uint t = (uint)*(int*)((byte*)p + 20);
                FormatWideText(GetBufferPointer(p) + t, (uint)*(int*)((byte*)p + 24) - t, GetStringPointer(_Right) + _Roff, _Count);
                SetStringLength(p, s);	// fix size
            }
        }
        return p;
    }

    internal static unsafe std.BasicWString* AppendCharsToString(std.BasicWString* p, char* _Ptr)
    {
        return AppendCharsToString(p, _Ptr, GetWideTextLength(_Ptr));
    }

    /// <summary>
    /// Copies up to _Count chars of _Right starting at _Roff, clamped to what is available. An
    /// offset past _Right's length calls ResetNativeState, as in AppendSubstring.
    /// </summary>
    internal static unsafe std.BasicWString* AssignSubstring(std.BasicWString* p, std.BasicWString* _Right, uint _Roff, uint _Count)
    {
        if ((uint)*(int*)((byte*)_Right + 20) < _Roff)
            ResetNativeState();

        uint s = (uint)*(int*)((byte*)_Right + 20) - _Roff;
        if (_Count < s)
            s = _Count;

        // When p and _Right are the same string, no copy is made: the tail is cut first, then the
        // head. For example, "abcdef" with _Roff 1 and count 3 gives s=3. The first erase from
        // index 4 leaves "abcd", and erasing 1 char at 0 leaves "bcd".
        if (p == _Right)
        {	// substring, trim to size
            EraseSubstring(p, s + _Roff, uint.MaxValue);
            EraseSubstring(p, 0u, _Roff);
        }
        else if (ResizeString(p, s, false))
        {	// new stuff, copy and ensure null-terminated
            FormatWideText(GetBufferPointer(p), (uint)*(int*)((byte*)p + 24), GetStringPointer(_Right) + _Roff, s);
            SetStringLength(p, s);	// fix size
        }
        return p;
    }

    /// <summary>
    /// Returns true only for a nonzero target size; AssignSubstring and AppendSubstring copy only
    /// then. Sizes above 2147483646 call FlushNativeLog first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ResizeString(std.BasicWString* p, uint _Newsize, [MarshalAs(UnmanagedType.U1)] bool _Trim)
    {	// determine new minimum length of allocated storage
        if (2147483646u < _Newsize)
            FlushNativeLog();

        if ((uint)*(int*)((byte*)p + 24) < _Newsize)
            GrowString(p, _Newsize, (uint)*(int*)((byte*)p + 20));	// not enough room, reallocate
        else if (_Trim && _Newsize < 8u)
        {	// trim allocation, buffer fits
            uint s;

            uint t = (uint)*(int*)((byte*)p + 20);
            if (_Newsize < t)
                s = _Newsize;
            else
                s = t;
            ResetBuffer(p, true, s);
        }
        else if (_Newsize == 0u)
            SetStringLength(p, 0u);

        return 0u < _Newsize;
    }

    /// <summary>
    /// The inline buffer at offset 4 overlaps the stored heap pointer. The pointer is therefore
    /// read into s before up to _Newsize chars are copied inline, and s is freed only after that
    /// copy. The string always ends in the inline form with capacity 7.
    /// </summary>
    internal static unsafe void ResetBuffer(std.BasicWString* p, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize)
    {
        if (_Built
            && 8u <= (uint)*(int*)((byte*)p + 24))
        {	// deallocate old buffer
            char** buffer = (char**)((byte*)p + 4);
            char* s = *buffer;
            if (0u < _Newsize)
                FormatWideText((char*)buffer, 8u, s, _Newsize);
            memutil_free(s);
        }
        *(int*)((byte*)p + 24) = 7;	// empty string reservation
        SetStringLength(p, _Newsize);
    }

    /// <summary>
    /// Capacity 8 or more means the int at offset 4 is a heap pointer; below that, the chars start
    /// at offset 4 itself.
    /// </summary>
    internal static unsafe char* GetBufferPointer(std.BasicWString* p)
    {
        char* s;
        if (8u <= (uint)*(int*)((byte*)p + 24))
            s = (char*)*(int*)((byte*)p + 4);
        else
            s = (char*)((byte*)p + 4);

        return s;
    }

    /// <summary>
    /// Uses the same inline/heap test as GetBufferPointer. All read paths here use this one to
    /// reach the chars.
    /// </summary>
    internal static unsafe char* GetStringPointer(std.BasicWString* p)
    {
        char* s;
        if (8u <= (uint)*(int*)((byte*)p + 24))
            s = (char*)*(int*)((byte*)p + 4);
        else
            s = (char*)((byte*)p + 4);

        return s;
    }

    /// <summary>
    /// p is not used. The ordering is decided only by LessThanStrings on the two strings.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareStrings(std.StringComparer* p, Bentley.WString* _Left, Bentley.WString* _Right) { return LessThanStrings((std.BasicWString*)_Left, (std.BasicWString*)_Right); }

    /// <summary>
    /// Counts 28-byte slots from begin to the pointer at offset 12, which AllocateRecords sets to
    /// the end of the allocated storage. For example, an 84-byte span gives 3.
    /// </summary>
    internal static unsafe uint GetRecordCount(std.ForeignReaderStream* p)
    {
        uint s = (uint)*(int*)((byte*)p + 4);
        int t;
        if (s == 0u)
            t = 0;
        else
            t = (*(int*)((byte*)p + 12) - (int)s) / 28;

        return (uint)t;
    }

    /// <summary>
    /// Counts 28-byte slots from begin to the pointer at offset 8, the end that AllocateRecords
    /// sets equal to begin.
    /// </summary>
    internal static unsafe uint GetRecordSize(std.ForeignReaderStream* p)
    {
        uint s = (uint)*(int*)((byte*)p + 4);
        int t;
        if (s == 0u)
            t = 0;
        else
            t = (*(int*)((byte*)p + 8) - (int)s) / 28;

        return (uint)t;
    }

    /// <summary>
    /// All three pointers are zeroed first, so a zero capacity, or a call that throws on the length
    /// limit, leaves an empty vector. On success begin and end both point to the new block and
    /// offset 12 marks begin + capacity*28; for example, a capacity of 3 puts it 84 bytes past
    /// begin.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocateRecords(std.ForeignReaderStream* p, uint _Capacity)
    {	// allocate array with _Capacity elements
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)((byte*)p + 12) = 0;
        if (_Capacity == 0u)
            return false;
        if (153391689u < _Capacity)
            ThrowRecordLengthError();

        Bentley.WString* s = AllocateWStrings(_Capacity, null);
        *(int*)((byte*)p + 4) = (int)s;
        *(int*)((byte*)p + 8) = (int)s;
        *(int*)((byte*)p + 12) = (int)((byte*)s + _Capacity * 28);
        return true;
    }

    /// <summary>
    /// The strings in [begin, end) are destroyed before the block is passed to delete. All three
    /// pointers are zeroed afterward, so a second call sees a null begin and skips the destruction.
    /// </summary>
    internal static unsafe void ReleaseRecords(std.ForeignReaderStream* p)
    {	// free all storage
        uint s = (uint)*(int*)((byte*)p + 4);
        if (s != 0u)
        {	// something to free, destroy and deallocate it
            DestroyWStringRange((Bentley.WString*)s, (Bentley.WString*)*(int*)((byte*)p + 8), (std.StdSharedHolder*)p);
            delete((void*)*(int*)((byte*)p + 4));
        }
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)((byte*)p + 12) = 0;
    }

    /// <summary>
    /// Returns the pointer just past the filled range, _Count slots of 28 bytes; for example, 2
    /// strings end 56 bytes after _Ptr.
    /// </summary>
    internal static unsafe Bentley.WString* FillRecords(std.ForeignReaderStream* p, Bentley.WString* _Ptr, uint _Count, Bentley.WString* _Val)
    {
        FillWStrings(_Ptr, _Count, _Val, (std.StdSharedHolder*)p);
        return (Bentley.WString*)((byte*)_Ptr + _Count * 28u);	// report new end of sequence
    }

    /// <summary>
    /// In embed tree nodes the byte at offset 61 sits just after the color byte at 60.
    /// </summary>
    internal static unsafe sbyte* GetNodeFlagAddress(std.EmbedTreeNodes._Node* _Pnode) { return (sbyte*)((byte*)_Pnode + 61); }

    internal static unsafe std.EmbedTreeNodes._Node** GetNodeHeadLink(std.EmbedTreeNodes._Node* _Pnode)
    {
        return (std.EmbedTreeNodes._Node**)_Pnode;
    }

    internal static unsafe std.EmbedTreeNodes._Node** GetNodeRightLink(std.EmbedTreeNodes._Node* _Pnode)
    {
        return (std.EmbedTreeNodes._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// The container holds a header node pointer at offset 4, and the root link is the header's
    /// field at offset 4.
    /// </summary>
    internal static unsafe std.EmbedTreeNodes._Node** GetEmbedTreeRootLink(std.EmbedTree* p)
    {
        return (std.EmbedTreeNodes._Node**)((byte*)*(int*)((byte*)p + 4) + 4);
    }

    /// <summary>
    /// Handles are compared by their first int only.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSameHandle(std.HandleComparer* p, std.HandleComparer* _Right)
    {
        return *(int*)p == *(int*)_Right;
    }

    internal static unsafe std.EmbedTree.iterator* SetEmbedIteratorNode(std.EmbedTree.iterator* p, std.EmbedTreeNodes._Node* _Pnode)
    {	// construct from current node
        *(int*)p = (int)_Pnode;
        return p;
    }

    /// <summary>
    /// Counts 4-byte pointer slots from begin to offset 12, which AllocateRemovers sets to the end
    /// of storage. For example, a 12-byte span gives 3.
    /// </summary>
    internal static unsafe uint GetRemoverCount(std.RemoverAllocator* p)
    {
        uint s = (uint)*(int*)((byte*)p + 4);
        int t;
        if (s == 0u)
        {
            t = 0;
        }
        else
        {
            t = *(int*)((byte*)p + 12) - (int)s >> 2;
        }

        return (uint)t;
    }

    /// <summary>
    /// Counts 4-byte slots from begin to offset 8, which AllocateRemovers sets equal to begin.
    /// </summary>
    internal static unsafe uint GetRemoverCapacity(std.RemoverAllocator* p)
    {
        uint s = (uint)*(int*)((byte*)p + 4);
        int t;
        if (s == 0u)
        {
            t = 0;
        }
        else
        {
            t = *(int*)((byte*)p + 8) - (int)s >> 2;
        }

        return (uint)t;
    }

    /// <summary>
    /// Works like AllocateRecords but for 4-byte pointers. The three pointers are zeroed first,
    /// capacities above 1073741823 call ThrowRemoverLengthError, and offset 12 is set to begin +
    /// capacity*4.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocateRemovers(std.RemoverAllocator* p, uint _Capacity)
    {	// allocate array with _Capacity elements
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)((byte*)p + 12) = 0;
        if (_Capacity == 0u)
            return false;
        if (1073741823u < _Capacity)
            ThrowRemoverLengthError();

        TemporaryFileRemover** s = AllocateRemoverPointers(_Capacity, null);
        *(int*)((byte*)p + 4) = (int)s;
        *(int*)((byte*)p + 8) = (int)s;
        *(int*)((byte*)p + 12) = (int)((byte*)s + _Capacity * 4);
        return true;
    }

    /// <summary>
    /// Only the pointer block goes to delete; the removers it points to are not touched here. All
    /// three pointers are zeroed afterward.
    /// </summary>
    internal static unsafe void ReleaseRemovers(std.RemoverAllocator* p)
    {	// free all storage
        uint s = (uint)*(int*)((byte*)p + 4);
        if (s != 0u)
        {
            delete((void*)s);
        }
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)((byte*)p + 12) = 0;
    }

    /// <summary>
    /// Returns the pointer just past the filled range, _Count pointers of 4 bytes each.
    /// </summary>
    internal static unsafe TemporaryFileRemover** FillRemovers(std.RemoverAllocator* p, TemporaryFileRemover** _Ptr, uint _Count, TemporaryFileRemover** _Val)
    {
        FillRemoverPointerCount(_Ptr, _Count, _Val);
        return (TemporaryFileRemover**)((byte*)_Ptr + _Count * 4u);	// report new end of sequence
    }

    /// <summary>
    /// The stored string follows the three 4-byte links at offsets 0, 4 and 8.
    /// </summary>
    internal static unsafe Bentley.WString* GetMapNodeValue(std.ContainerNodes._Node* _Pnode)
    {	// get reference to element in node
        return (Bentley.WString*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// A tree iterator holds only the node pointer.
    /// </summary>
    internal static unsafe std.Container.iterator* SetNodeTreeIteratorNode(std.Container.iterator* p, std.ContainerNodes._Node* _Pnode)
    {	// construct from current node
        *(int*)p = (int)_Pnode;
        return p;
    }

    internal static unsafe std.ContainerNodes._Node* GetConstIteratorNode(std.Container.const_iterator* p)
    {	// return node pointer
        return (std.ContainerNodes._Node*)*(int*)p;
    }

    /// <summary>
    /// An offset past the length calls ResetNativeState, and the count is clamped to the chars
    /// after _Off. For example, "abcdef" with _Off 1 and _Count 2 gives s=5. The 3-char tail "def"
    /// moves to index 1, giving "adef" with length 4.
    /// </summary>
    internal static unsafe std.BasicWString* EraseSubstring(std.BasicWString* p, uint _Off, uint _Count)
    {	// erase _Count chars at _Off
        if ((uint)*(int*)((byte*)p + 20) < _Off)
            ResetNativeState();

        uint s = (uint)*(int*)((byte*)p + 20) - _Off;
        if (s < _Count)
            _Count = s;
        if (0u < _Count)
        {	// move tail down and trim off
            FindCharSequenceReverse(GetBufferPointer(p) + _Off, (uint)*(int*)((byte*)p + 24) - _Off,
                GetBufferPointer(p) + (_Off + _Count), s - _Count);

            SetStringLength(p, (uint)*(int*)((byte*)p + 20) - _Count);	// fix size
        }
        return p;
    }

    /// <summary>
    /// Tests the half-open range from the buffer start up to the length, so the terminator position
    /// counts as outside.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsPointerInBuffer(std.BasicWString* p, char* _Ptr)
    {
        if (GetBufferPointer(p) <= _Ptr && _Ptr < GetBufferPointer(p) + *(int*)((byte*)p + 20))
            return true;
        return false;
    }

    internal static unsafe void DeallocateWString(std.StdSharedHolder* p, Bentley.WString* _Ptr, uint __unnamed001)
    {	// destroy object at _Ptr
        delete(_Ptr);
    }

    internal static unsafe sbyte* GetNodeColorAddress(std.EmbedTreeNodes._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 60);
    }

    internal static unsafe std.EmbedTreeNodes._Node** GetNodeParentLink(std.EmbedTreeNodes._Node* _Pnode)
    {
        return (std.EmbedTreeNodes._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe void DeallocateNode(std.NodeAllocator* p, std.EmbedTreeNodes._Node* _Ptr, uint __unnamed001)
    {	// destroy object at _Ptr
        delete(_Ptr);
    }

    internal static unsafe void DeallocateRemoverArray(std.StdPairBase* p, TemporaryFileRemover** _Ptr, uint __unnamed001)
    {	// destroy object at _Ptr
        delete(_Ptr);
    }

    /// <summary>
    /// In map nodes the color byte is at offset 69, after the links and the stored value.
    /// </summary>
    internal static unsafe sbyte* GetMapNodeColorAddress(std.ContainerNodes._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 69);
    }

    internal static unsafe std.ContainerNodes._Node** GetMapNodeHeadLink(std.ContainerNodes._Node* _Pnode)
    {
        return (std.ContainerNodes._Node**)_Pnode;
    }

    /// <summary>
    /// Map nodes keep the left link at offset 4 and the right link at 8. In embed tree nodes,
    /// offset 4 is read as the parent link instead.
    /// </summary>
    internal static unsafe std.ContainerNodes._Node** GetMapNodeLeftLink(std.ContainerNodes._Node* _Pnode)
    {
        return (std.ContainerNodes._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe std.ContainerNodes._Node** GetMapNodeRightLink(std.ContainerNodes._Node* _Pnode)
    {
        return (std.ContainerNodes._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// The root link is read from offset 4 of the header node, which the container points to at its
    /// own offset 4.
    /// </summary>
    internal static unsafe std.ContainerNodes._Node** GetNodeTreeRootLink(std.Container* p)
    {
        return (std.ContainerNodes._Node**)((byte*)*(int*)((byte*)p + 4) + 4);
    }
}
