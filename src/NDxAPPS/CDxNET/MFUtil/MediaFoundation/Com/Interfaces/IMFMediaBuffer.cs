/*
 * Declares IMFMediaBuffer, a block of memory whose valid length is tracked apart from its
 * capacity. Callers Lock it to get the pointer, copy bytes in or out, set the current length, then
 * Unlock.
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
    [Guid("045FA593-8799-42B8-BC8D-8968C6453507")]
    internal interface IMFMediaBuffer
    {
        
        /// <summary>
        /// The pointer is valid only until Unlock, so the example and the tests do their
        /// Marshal.Copy between the two calls.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Lock(out System.IntPtr ppbBuffer, out uint pcbMaxLength, out uint pcbCurrentLength);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Unlock();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetCurrentLength(out uint pcbCurrentLength);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetCurrentLength([In()] uint cbCurrentLength);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetMaxLength(out uint pcbMaxLength);
    }
}
