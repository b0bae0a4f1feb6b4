// Stands in for Media Foundation (mfplat.dll, mfreadwrite.dll), the part of Windows that makes the objects behind
// MFUtil's interfaces, so that the example and the tests run where Windows is not; it is never built into the library.
// It answers only the members that they call; any other throws NotImplementedException naming it. A failing call
// throws COMException with Media Foundation's HRESULT, as the runtime does for these interfaces on Windows.
namespace MFUtil.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using MFUtil.MediaFoundation.Com.Interfaces;

    internal static class MFPlat
    {
        public static readonly Guid CLSID_MFSourceReader = new Guid("1777133C-0881-411B-A577-AD545F0714C4");
        public static readonly Guid CLSID_MFSinkWriter = new Guid("A3BBFB17-8273-4E52-9E0E-9739DC887990");
        public static readonly Guid IID_IMFSourceReader = new Guid("70AE66F2-C809-4E4F-8915-BDCB406B7993");

        public static IMFAttributes CreateAttributes() => MFObject.Create<IMFAttributes>();

        public static IMFSample CreateSample() => MFObject.Create<IMFSample>();

        public static IMFMediaBuffer CreateMemoryBuffer(uint maxLength) =>
            MFObject.Create<IMFMediaBuffer>(o => o.memory = GC.AllocateArray<byte>((int)maxLength, pinned: true));

        public static IMFPresentationDescriptor CreatePresentationDescriptor(uint streamCount) =>
            MFObject.Create<IMFPresentationDescriptor>(o =>
            {
                o.streams = Enumerable.Range(0, (int)streamCount).Select(_ => MFObject.Create<IMFStreamDescriptor>()).ToArray();
                o.selected = new bool[streamCount];
            });

        public static IMFReadWriteClassFactory CreateReadWriteClassFactory() => MFObject.Create<IMFReadWriteClassFactory>();
    }

    // What the class factory makes: a source reader or a sink writer for a URL.
    internal sealed record ReadWriteObject(Guid Clsid, string Url);

    internal class MFObject : DispatchProxy
    {
        private Dictionary<Guid, object> items = new Dictionary<Guid, object>();
        private readonly List<MFObject> buffers = new List<MFObject>();
        private ulong time, duration;
        internal byte[] memory;
        private uint length;
        internal IMFStreamDescriptor[] streams;
        internal bool[] selected;

        internal static T Create<T>(Action<MFObject> setUp = null)
        {
            T created = Create<T, MFObject>();
            setUp?.Invoke((MFObject)(object)created);
            return created;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            switch (method.Name)
            {
                case "SetUINT32": case "SetUINT64": case "SetGUID":
                    items[(Guid)args[0]] = args[1]; break;
                // Returns any stored value, whichever setter stored it, while Media Foundation
                // fails with MF_E_INVALIDTYPE when the key holds a value of another type.
                case "GetUINT32": case "GetUINT64": case "GetGUID":
                    args[1] = items.TryGetValue((Guid)args[0], out object value) ? value
                        : throw Fail(0xC00D36E6, "The requested attribute was not found."); break;
                case "GetCount": args[0] = (uint)items.Count; break;
                case "CopyAllItems":
                    foreach (var item in items) ((MFObject)args[0]).items[item.Key] = item.Value; break;
                case "SetSampleTime": time = (ulong)args[0]; break;
                case "GetSampleTime": args[0] = time; break;
                case "SetSampleDuration": duration = (ulong)args[0]; break;
                case "GetSampleDuration": args[0] = duration; break;
                case "Lock":
                    args[0] = Marshal.UnsafeAddrOfPinnedArrayElement(memory, 0);
                    args[1] = (uint)memory.Length;
                    args[2] = length; break;
                case "Unlock": break;
                // Nothing checks the length against the capacity here, while Media Foundation
                // rejects a length above the maximum with E_INVALIDARG.
                case "SetCurrentLength": length = (uint)args[0]; break;
                case "GetCurrentLength": args[0] = length; break;
                case "AddBuffer": buffers.Add((MFObject)args[0]); break;
                case "GetBufferCount": args[0] = (uint)buffers.Count; break;
                case "GetBufferByIndex": args[1] = buffers[Index(args[0], buffers.Count)]; break;
                case "GetTotalLength": args[0] = TotalLength(); break;
                // Always copies into a new buffer, even when the sample holds only one, which
                // Media Foundation returns as it is without copying.
                case "ConvertToContiguousBuffer":
                    var whole = (MFObject)MFPlat.CreateMemoryBuffer(TotalLength());
                    foreach (var buffer in buffers)
                    {
                        Array.Copy(buffer.memory, 0, whole.memory, whole.length, buffer.length);
                        whole.length += buffer.length;
                    }
                    buffers.Clear();
                    buffers.Add(whole);
                    args[0] = whole; break;
                case "GetStreamDescriptorCount": args[0] = (uint)streams.Length; break;
                case "GetStreamDescriptorByIndex":
                    int index = Index(args[0], streams.Length);
                    args[1] = selected[index];
                    args[2] = streams[index]; break;
                case "SelectStream": selected[Index(args[0], streams.Length)] = true; break;
                case "DeselectStream": selected[Index(args[0], streams.Length)] = false; break;
                case "Clone":
                    args[0] = Create<IMFPresentationDescriptor>(o =>
                    {
                        o.items = new Dictionary<Guid, object>(items);
                        o.streams = streams;
                        o.selected = (bool[])selected.Clone();
                    }); break;
                // Ignores the attributes and the requested interface ID and returns a
                // ReadWriteObject record. A source reader here needs only the file to exist, while
                // Media Foundation opens the file and fails on data it cannot parse.
                case "CreateInstanceFromURL":
                    var clsid = (Guid)args[0];
                    var url = (string)args[1];
                    if (clsid != MFPlat.CLSID_MFSourceReader && clsid != MFPlat.CLSID_MFSinkWriter)
                        throw Fail(0x80070057, "The parameter is incorrect.");
                    if (clsid == MFPlat.CLSID_MFSourceReader && !File.Exists(new Uri(url).LocalPath))
                        throw Fail(0x80070002, "The system cannot find the file specified.");
                    args[4] = new ReadWriteObject(clsid, url); break;
                default:
                    throw new NotImplementedException(method.DeclaringType.Name + "." + method.Name);
            }
            return null;
        }

        private uint TotalLength() => (uint)buffers.Sum(buffer => (long)buffer.length);

        private static int Index(object index, int count) =>
            (uint)index < count ? (int)(uint)index : throw Fail(0x80070057, "The parameter is incorrect.");

        private static COMException Fail(uint hresult, string message) => new COMException(message, unchecked((int)hresult));
    }
}
