/*
 * Declares IMFStreamDescriptor with no methods, so code here passes it only as a typed handle.
 */
namespace MFUtil.MediaFoundation.Com.Interfaces
{
    using System;
    using System.Runtime;
    using System.Runtime.Versioning;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("56C03D9C-9DBB-45F5-AB4B-D80F47C05938")]
    internal interface IMFStreamDescriptor
    {
    }
}
