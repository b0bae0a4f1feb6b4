namespace MFUtil.Tests
{
    using System;
    using System.Linq;
    using System.Reflection;
    using MFUtil.MediaFoundation.Com.Interfaces;
    using Xunit;

    public class InterfacesTests
    {
        // A slot out of place sends every later call on Windows to the wrong method.
        [Theory]
        [InlineData(typeof(IMFSample))]
        [InlineData(typeof(IMFPresentationDescriptor))]
        public void FirstSlotsAreThoseOfIMFAttributes(Type type)
        {
            string[] attributeSlots = Slots(typeof(IMFAttributes));
            Assert.Equal(30, attributeSlots.Length);
            Assert.Equal(attributeSlots, Slots(type).Take(attributeSlots.Length));
        }

        private static string[] Slots(Type type) => type.GetMethods().OrderBy(method => method.MetadataToken)
            .Select(method => method.Name + "(" + string.Join(", ", method.GetParameters().Select(p => p.ParameterType)) + ")").ToArray();
    }
}
