/*
 * Checks two reflection helpers. The first is the names given to pointer and by-ref types built
 * over a TypeReference. The second is how TypeBinder chooses among Sample's fields, properties and
 * Take overloads by comparing declared types with the values or types it is given.
 */
using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Dorvodor.Registration.Api.Tests
{
    public class ReflectionTests
    {
        class Sample
        {
            public int Count = 1;
            public string Label = "label";
            public int Number { get; set; }
            public string Text { get; set; }
            public void Take(int number) { }
            public void Take(string text) { }
        }

        [Fact]
        public void PointerAndByRefTypesAreNamedWithTheirOwnSuffixes()
        {
            var int32 = new TypeReference("Int32");

            Assert.Equal("Int32*", new PointerType(int32).Name);
            Assert.Equal("Int32&", new ByRefType(int32).Name);
        }

        [Fact]
        public void TypeBinderMatchesMembersByTheirDeclaredTypes()
        {
            var binder = new TypeBinder();
            var fields = typeof(Sample).GetFields();
            object[] args = { null };

            // A string value picks Label and an int value picks Count. A null value also picks
            // Label, the only one of the two fields that can hold null.
            Assert.Equal("Label", binder.BindToField(BindingFlags.Default, fields, "text", null)?.Name);
            Assert.Equal("Count", binder.BindToField(BindingFlags.Default, fields, 1, null)?.Name);
            Assert.Equal("Label", binder.BindToField(BindingFlags.Default, fields, null, null)?.Name);
            // Asked for type string with no index types, SelectProperty returns Text, not the int
            // Number.
            Assert.Equal("Text", binder.SelectProperty(BindingFlags.Default, typeof(Sample).GetProperties(), typeof(string), new Type[0], null)?.Name);
            // args holds a single null, so Take(string) is the overload that fits, not Take(int).
            var take = binder.BindToMethod(BindingFlags.Default, typeof(Sample).GetMethods().Where(m => m.Name == "Take").ToArray(), ref args, null, null, null, out _);
            Assert.Equal(typeof(string), take.GetParameters()[0].ParameterType);
        }
    }
}
