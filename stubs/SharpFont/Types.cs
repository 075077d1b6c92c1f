// Stand-in for the SharpFont package: FreeType's error, generic field and enumerations,
// with FreeType's own values.
using System;

namespace SharpFont
{
    public class FreeTypeException : Exception
    {
        public FreeTypeException(int error) : base("FreeType error " + error)
        {
        }
    }

    public delegate void GenericFinalizer(IntPtr obj);

    public sealed class Generic
    {
        public Generic(IntPtr data, GenericFinalizer finalizer)
        {
            Data = data;
            Finalizer = finalizer;
        }

        public IntPtr Data { get; }
        public GenericFinalizer Finalizer { get; }
    }

    // FT_Encoding: FreeType's four-letter tags.
    public enum Encoding : uint
    {
        Unicode = ('u' << 24) | ('n' << 16) | ('i' << 8) | 'c',
        Sjis = ('s' << 24) | ('j' << 16) | ('i' << 8) | 's',
    }

    public enum LoadFlags
    {
        Default = 0,
    }

    public enum LoadTarget
    {
        Normal = 0,
    }

    public enum RenderMode
    {
        Mono = 2,
    }
}
