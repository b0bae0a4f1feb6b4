/*
 * Declares the Media Foundation factory that builds reader and writer objects, either from a URL
 * or from an existing object passed as punkObject. Both methods take clsid to choose the kind of
 * object, pAttributes to configure it and riid for the interface wanted. Each returns the result
 * as a plain object that the caller casts to the requested interface.
 */
namespace MFUtil.MediaFoundation.Com.Interfaces
{
    using System;
    using System.Runtime;
    using System.Runtime.Versioning;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [ComImport()]
    [Guid("E7FE2E12-661C-40DA-92F9-4F002AB67627")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IMFReadWriteClassFactory
    {
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CreateInstanceFromURL([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid clsid, [In()] [MarshalAs(UnmanagedType.LPWStr)] string pwszURL, [In()] [MarshalAs(UnmanagedType.Interface)] IMFAttributes pAttributes, [In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, [MarshalAs(UnmanagedType.Interface)] out object ppvObject);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CreateInstanceFromObject([In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid clsid, [In()] [MarshalAs(UnmanagedType.IUnknown)] object punkObject, [In()] [MarshalAs(UnmanagedType.Interface)] IMFAttributes pAttributes, [In()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, [MarshalAs(UnmanagedType.Interface)] out object ppvObject);
    }
}
