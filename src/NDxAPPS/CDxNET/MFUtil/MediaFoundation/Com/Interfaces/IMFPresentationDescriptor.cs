/*
 * Declares the managed view of the Media Foundation presentation descriptor, a COM object that
 * lists a presentation's streams and records which of them are selected. It also carries a general
 * key-value attribute store keyed by GUID. Calls go straight through the COM vtable, and the
 * runtime matches each method to a slot by its position in the declaration, so the attribute
 * methods come first and the stream methods follow. No method sets PreserveSig, so a failing
 * HRESULT is raised as an exception and results come back through out parameters. Streams are
 * addressed by index, and GetStreamDescriptorCount bounds that index.
 */
namespace MFUtil.MediaFoundation.Com.Interfaces
{
    using System;
    using System.Runtime;
    using System.Runtime.Versioning;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// With ComImport and InterfaceIsIUnknown, the first three vtable slots are the IUnknown
    /// methods and the declared methods fill the following slots in order. An imported COM
    /// interface does not inherit slots from IMFAttributes, so those methods are repeated here.
    /// Reordering, adding or removing any of them would send calls to the wrong native method. The
    /// Guid is the IID the runtime requests from the COM object when it is cast to this interface.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("03CB2711-24D7-4DB6-A17F-F3A7A479A536")]
    internal interface IMFPresentationDescriptor
    {
        
        /// <summary>
        /// LPStruct on a Guid passes a pointer to the GUID, which is the form the native key
        /// parameter takes. The stored value comes back through the ref object, which the marshaler
        /// converts from a variant.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetItem([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, [In()] [Out()] ref object pValue);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetItemType([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, out uint pType);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CompareItem([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, ref object Value, out int pbResult);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Compare([MarshalAs(UnmanagedType.Interface)] IMFAttributes pTheirs, uint MatchType, out int pbResult);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetUINT32([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, out uint punValue);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetUINT64([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, out ulong punValue);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetDouble([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, out double pfValue);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetGUID([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, out System.Guid pguidValue);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetStringLength([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, out uint pcchLength);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetString([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, [Out()] [MarshalAs(UnmanagedType.LPWStr)] string pwszValue, uint cchBufSize, out uint pcchLength);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetAllocatedString([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, [MarshalAs(UnmanagedType.LPWStr)] out string ppwszValue, out uint pcchLength);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetBlobSize([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, out uint pcbBlobSize);
        
        /// <summary>
        /// SizeParamIndex=2 makes the marshaler take the array length from cbBufSize, where
        /// parameter 0 is guidKey and 1 is pBuf. So cbBufSize should match pBuf.Length, and
        /// GetBlobSize gives the size to allocate first.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetBlob([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, [Out()] [MarshalAs(UnmanagedType.LPArray, SizeConst=0, SizeParamIndex=2)] byte[] pBuf, uint cbBufSize, out uint pcbBlobSize);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetAllocatedBlob([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, [Out()] System.IntPtr ppBuf, out uint pcbSize);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetUnknown([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, ref System.Guid riid, out System.IntPtr ppv);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetItem([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, ref object Value);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DeleteItem([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DeleteAllItems();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetUINT32([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, uint unValue);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetUINT64([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, ulong unValue);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetDouble([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, double fValue);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetGUID([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, [In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidValue);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetString([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, [In()] [MarshalAs(UnmanagedType.LPWStr)] string wszValue);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetBlob([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, [In()] [MarshalAs(UnmanagedType.LPArray, SizeConst=0, SizeParamIndex=2)] byte[] pBuf, uint cbBufSize);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetUnknown([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid guidKey, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pUnknown);
        
        /// <summary>
        /// LockStore keeps other threads out of the attribute store until UnlockStore is called.
        /// Each LockStore therefore needs a matching UnlockStore, for example in a finally block
        /// around a GetCount and GetItemByIndex loop.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void LockStore();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void UnlockStore();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetCount(out uint pcItems);
        
        /// <summary>
        /// unIndex runs from 0 to one less than the count from GetCount. The entry's key comes back
        /// in pguidKey and its value in pValue.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetItemByIndex(uint unIndex, out System.Guid pguidKey, [In()] [Out()] ref object pValue);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CopyAllItems([In()] [MarshalAs(UnmanagedType.Interface)] IMFAttributes pDest);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetStreamDescriptorCount(out uint pdwDescriptorCount);
        
        /// <summary>
        /// MarshalAs(Bool) reads pfSelected as a four-byte Win32 BOOL, where nonzero means the
        /// stream at dwIndex is selected. The descriptor comes back wrapped as IMFStreamDescriptor.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetStreamDescriptorByIndex([In()] uint dwIndex, [Out()] [MarshalAs(UnmanagedType.Bool)] out bool pfSelected, [Out()] [MarshalAs(UnmanagedType.Interface)] out IMFStreamDescriptor ppDescriptor);
        
        /// <summary>
        /// SelectStream and DeselectStream set the selection flag that GetStreamDescriptorByIndex
        /// reports for the same index. That index runs from 0 to the descriptor count minus one.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SelectStream([In()] uint dwDescriptorIndex);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DeselectStream([In()] uint dwDescriptorIndex);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Clone([MarshalAs(UnmanagedType.Interface)] out IMFPresentationDescriptor ppPresentationDescriptor);
    }
}
