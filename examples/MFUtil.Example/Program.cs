// Drives MFUtil's interfaces on the Media Foundation stand-in in stubs/, as MFUtil's own code would on Windows:
// the read/write class factory makes a source reader for FILE, FILE's bytes go into a media sample, and a
// presentation descriptor's stream selection is changed and cloned.
using System;
using System.IO;
using System.Runtime.InteropServices;
using MFUtil.MediaFoundation.Com.Interfaces;
using MFUtil.Stubs;

// Any argument count other than one prints the usage and exits with 2, which keeps it apart from
// the 1 used for a Media Foundation failure.
if (args.Length != 1)
{
    Console.Error.WriteLine("usage: MFUtil.Example FILE");
    return 2;
}

var MF_READWRITE_ENABLE_HARDWARE_TRANSFORMS = new Guid("A634A91C-822B-41B9-A494-4DE4643612B0");
var MFSampleExtension_CleanPoint = new Guid("9CDF01D8-A0F0-43BA-B077-EAA06CBD728A");
const int MaxBufferLength = 4096;

// Turns FILE, relative or absolute, into a file URL, because the factory takes a URL and not a
// path.
string url = new Uri(Path.GetFullPath(args[0])).AbsoluteUri;
IMFAttributes settings = MFPlat.CreateAttributes();
settings.SetUINT32(MF_READWRITE_ENABLE_HARDWARE_TRANSFORMS, 1);
try
{
    // The reader is only printed. A missing file throws COMException, here with 0x80070002 from
    // the stub, and the catch below reports it and exits.
    MFPlat.CreateReadWriteClassFactory().CreateInstanceFromURL(MFPlat.CLSID_MFSourceReader, url, settings, MFPlat.IID_IMFSourceReader, out object reader);
    Console.WriteLine($"source reader: {reader}");
}
catch (COMException e)
{
    Console.Error.WriteLine($"{url}: Media Foundation error 0x{e.HResult:X8}: {e.Message}");
    return 1;
}

byte[] data = File.ReadAllBytes(args[0]);
IMFSample sample = MFPlat.CreateSample();
// Splits the file into 4096-byte chunks: a 10000-byte file gives chunks of 4096, 4096 and 1808,
// and an empty file gives no buffers.
for (int offset = 0; offset < data.Length; offset += MaxBufferLength)
{
    int length = Math.Min(MaxBufferLength, data.Length - offset);
    IMFMediaBuffer buffer = MFPlat.CreateMemoryBuffer(MaxBufferLength);
    buffer.Lock(out IntPtr memory, out uint maxLength, out uint currentLength);
    Marshal.Copy(data, offset, memory, length);
    // Records how many bytes are valid, because each buffer's capacity is 4096 even when the last
    // chunk is shorter.
    buffer.SetCurrentLength((uint)length);
    buffer.Unlock();
    sample.AddBuffer(buffer);
}
sample.SetSampleTime(0);
// Media Foundation times are in 100-nanosecond units, so this duration is one second.
sample.SetSampleDuration(10000000);
sample.SetUINT32(MFSampleExtension_CleanPoint, 1);

// The count is read before ConvertToContiguousBuffer, which replaces the buffers with a single
// one; the 10000-byte file reports 3 buffers and lengths of 10000.
sample.GetBufferCount(out uint bufferCount);
sample.GetTotalLength(out uint totalLength);
sample.ConvertToContiguousBuffer(out IMFMediaBuffer contiguous);
contiguous.GetCurrentLength(out uint contiguousLength);
sample.GetSampleTime(out ulong time);
sample.GetSampleDuration(out ulong duration);
IMFAttributes copy = MFPlat.CreateAttributes();
// The clean-point key is the only item set on the sample, so one item is copied.
sample.CopyAllItems(copy);
copy.GetCount(out uint itemCount);
Console.WriteLine($"sample: {bufferCount} buffers, total length {totalLength}, contiguous length {contiguousLength}");
Console.WriteLine($"sample: time {time}, duration {duration}, items copied {itemCount}");

IMFPresentationDescriptor presentation = MFPlat.CreatePresentationDescriptor(2);
presentation.DeselectStream(0);
presentation.SelectStream(1);
// The clone reports stream 0 as deselected and stream 1 as selected.
presentation.Clone(out IMFPresentationDescriptor clone);
clone.GetStreamDescriptorCount(out uint streamCount);
for (uint i = 0; i < streamCount; i++)
{
    clone.GetStreamDescriptorByIndex(i, out bool selected, out IMFStreamDescriptor _);
    Console.WriteLine($"clone: stream {i} {(selected ? "selected" : "deselected")}");
}
return 0;
