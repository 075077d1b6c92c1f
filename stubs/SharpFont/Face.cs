// Stand-in for the SharpFont package: a FreeType face, read from its FT_FaceRec.
using System;
using System.Runtime.InteropServices;

namespace SharpFont
{
    public sealed class Face : IDisposable
    {
        private readonly IntPtr handle_;
        private Generic generic_;

        internal Face(IntPtr handle)
        {
            handle_ = handle;
        }

        private FT_FaceRec Rec => FT.Read<FT_FaceRec>(handle_);

        public string FamilyName => Marshal.PtrToStringAnsi(Rec.family_name);
        public string StyleName => Marshal.PtrToStringAnsi(Rec.style_name);
        public int FaceCount => (int)Rec.num_faces;
        public short Ascender => Rec.ascender;
        public ushort UnitsPerEM => Rec.units_per_EM;
        public FTSize Size => new FTSize(Rec.size);
        public GlyphSlot Glyph => new GlyphSlot(Rec.glyph);

        // Written into the face's generic field; the finalizer delegate is kept alive here.
        public Generic Generic
        {
            get { return generic_; }
            set
            {
                generic_ = value;
                var generic = new FT_Generic { data = value.Data, finalizer = Marshal.GetFunctionPointerForDelegate(value.Finalizer) };
                Marshal.StructureToPtr(generic, handle_ + (int)Marshal.OffsetOf(typeof(FT_FaceRec), "generic"), false);
            }
        }

        public void SelectCharmap(Encoding encoding)
        {
            FT.Check(FT.FT_Select_Charmap(handle_, encoding));
        }

        public void SetPixelSizes(uint width, uint height)
        {
            FT.Check(FT.FT_Set_Pixel_Sizes(handle_, width, height));
        }

        public uint GetCharIndex(uint charCode)
        {
            return FT.FT_Get_Char_Index(handle_, charCode);
        }

        public void LoadGlyph(uint glyphIndex, LoadFlags flags, LoadTarget target)
        {
            FT.Check(FT.FT_Load_Glyph(handle_, glyphIndex, (int)flags | (int)target));
        }

        // Frees the face; FreeType calls the Generic finalizer on the way.
        public void Dispose()
        {
            // Unlike SharpFont's Face, this stub keeps no disposed flag and has no finalizer: a
            // second Dispose calls FT_Done_Face again, and a face never disposed is never freed.
            FT.Check(FT.FT_Done_Face(handle_));
        }
    }

    public sealed class FTSize
    {
        private readonly IntPtr handle_;

        internal FTSize(IntPtr handle)
        {
            handle_ = handle;
        }

        public SizeMetrics Metrics => new SizeMetrics(FT.Read<FT_SizeRec>(handle_).y_ppem);
    }

    public sealed class SizeMetrics
    {
        internal SizeMetrics(ushort nominalHeight)
        {
            NominalHeight = nominalHeight;
        }

        public ushort NominalHeight { get; }
    }
}
