/*
 * Uses xUnit to check that the interface declarations keep the native slot order and that the stub
 * behaves as the example relies on for samples, presentation descriptors and the read/write class
 * factory. The slot test uses reflection alone, so it also holds for the declarations on Windows.
 * Buffer and Bytes are the write and read halves of the Lock, copy, Unlock sequence that the other
 * tests share.
 */
namespace MFUtil.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using MFUtil.MediaFoundation.Com.Interfaces;
    using MFUtil.Stubs;
    using Xunit;

    public class InterfacesTests
    {
        // A slot out of place sends every later call on Windows to the wrong method.
        [Theory]
        [InlineData(typeof(IMFAttributes))]
        [InlineData(typeof(IMFSample))]
        [InlineData(typeof(IMFPresentationDescriptor))]
        public void FirstSlotsAreThoseOfIMFAttributes(Type type)
        {
            string[] attributeSlots = Slots(typeof(IMFAttributes));
            // IMFAttributes has 30 methods, so adding or removing one fails here before the
            // comparison runs.
            Assert.Equal(30, attributeSlots.Length);
            // Take compares only the first 30 slots, which leaves each interface free to add its
            // own methods after them.
            Assert.Equal(attributeSlots, Slots(type).Take(attributeSlots.Length));

            ParameterInfo[] getBlob = type.GetMethod("GetBlob").GetParameters();
            // getBlob[1] is pBuf, and its SizeParamIndex has to point at cbBufSize. Each type is
            // checked separately because GetMethods on an interface lists only the methods it
            // declares itself.
            Assert.Equal("cbBufSize", getBlob[getBlob[1].GetCustomAttribute<MarshalAsAttribute>().SizeParamIndex].Name);
        }

        [Fact]
        public void SampleHoldsItsBuffersInOrder()
        {
            IMFSample sample = MFPlat.CreateSample();
            sample.AddBuffer(Buffer(1, 2, 3));
            sample.AddBuffer(Buffer(4, 5));

            sample.GetBufferCount(out uint count);
            // Index 1 is the second buffer added, so this shows that AddBuffer keeps its order.
            sample.GetBufferByIndex(1, out IMFMediaBuffer second);
            sample.GetTotalLength(out uint total);
            // Runs after the count and the index lookup, because the conversion replaces the two
            // buffers with one holding all 3 + 2 = 5 bytes.
            sample.ConvertToContiguousBuffer(out IMFMediaBuffer contiguous);

            Assert.Equal(2u, count);
            Assert.Equal(new byte[] { 4, 5 }, Bytes(second));
            Assert.Equal(5u, total);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, Bytes(contiguous));
        }

        [Fact]
        public void CloneKeepsStreamSelection()
        {
            IMFPresentationDescriptor presentation = MFPlat.CreatePresentationDescriptor(2);
            presentation.SelectStream(0);
            presentation.SelectStream(1);
            // Selecting both streams and then deselecting 0 leaves the selection false, true.
            presentation.DeselectStream(0);

            presentation.Clone(out IMFPresentationDescriptor clone);
            // Changing the original after Clone must not reach the clone, which shows that the
            // selection array is copied rather than shared.
            presentation.SelectStream(0);

            clone.GetStreamDescriptorCount(out uint count);
            bool[] selection = Enumerable.Range(0, (int)count).Select(i =>
            {
                clone.GetStreamDescriptorByIndex((uint)i, out bool selected, out IMFStreamDescriptor _);
                return selected;
            }).ToArray();
            Assert.Equal(new[] { false, true }, selection);
        }

        [Fact]
        public void FactoryMakesASourceReaderOnlyForAFileThatExists()
        {
            // GetTempFileName creates an empty file, so the first call sees a file that exists;
            // after the deletion, the same URL must fail with the stub's file-not-found HRESULT.
            string path = Path.GetTempFileName();
            string url = new Uri(path).AbsoluteUri;
            IMFReadWriteClassFactory factory = MFPlat.CreateReadWriteClassFactory();

            factory.CreateInstanceFromURL(MFPlat.CLSID_MFSourceReader, url, MFPlat.CreateAttributes(), MFPlat.IID_IMFSourceReader, out object reader);
            File.Delete(path);
            var missing = Assert.Throws<COMException>(() => factory.CreateInstanceFromURL(MFPlat.CLSID_MFSourceReader, url, MFPlat.CreateAttributes(), MFPlat.IID_IMFSourceReader, out object _));

            Assert.NotNull(reader);
            Assert.Equal(unchecked((int)0x80070002), missing.HResult);
        }

        /// <summary>
        /// MetadataToken follows declaration order, and each slot is written as its name plus its
        /// parameter types, so a reordered or retyped method shows up as a mismatch.
        /// </summary>
        private static string[] Slots(Type type) => type.GetMethods().OrderBy(method => method.MetadataToken)
            .Select(method => method.Name + "(" + string.Join(", ", method.GetParameters().Select(p => p.ParameterType)) + ")").ToArray();

        private static IMFMediaBuffer Buffer(params byte[] bytes)
        {
            // The capacity is 16, so callers must pass at most 16 bytes; the tests pass 2 or 3.
            IMFMediaBuffer buffer = MFPlat.CreateMemoryBuffer(16);
            buffer.Lock(out IntPtr memory, out uint maxLength, out uint currentLength);
            Marshal.Copy(bytes, 0, memory, bytes.Length);
            buffer.SetCurrentLength((uint)bytes.Length);
            buffer.Unlock();
            return buffer;
        }

        private static byte[] Bytes(IMFMediaBuffer buffer)
        {
            buffer.Lock(out IntPtr memory, out uint maxLength, out uint currentLength);
            // Sizes the result by the current length, not the capacity, so a 16-byte buffer
            // holding 2 valid bytes gives back 2 bytes.
            var bytes = new byte[currentLength];
            Marshal.Copy(memory, bytes, 0, bytes.Length);
            buffer.Unlock();
            return bytes;
        }
    }
}
