// Stand-in for the SharpFont package: FreeType's calls and the leading parts of its records,
// laid out as in FreeType's own headers for 64-bit Linux (FT_Long and FT_Pos are 64 bits).
using System;
using System.Runtime.InteropServices;

namespace SharpFont
{
    internal static class FT
    {
        private const string Lib = "libfreetype.so.6";

        [DllImport(Lib)] public static extern int FT_Init_FreeType(out IntPtr library);
        [DllImport(Lib)] public static extern int FT_New_Face(IntPtr library, string filepathname, long face_index, out IntPtr face);
        [DllImport(Lib)] public static extern int FT_Done_Face(IntPtr face);
        [DllImport(Lib)] public static extern int FT_Select_Charmap(IntPtr face, Encoding encoding);
        [DllImport(Lib)] public static extern int FT_Set_Pixel_Sizes(IntPtr face, uint pixel_width, uint pixel_height);
        [DllImport(Lib)] public static extern uint FT_Get_Char_Index(IntPtr face, ulong charcode);
        [DllImport(Lib)] public static extern int FT_Load_Glyph(IntPtr face, uint glyph_index, int load_flags);
        [DllImport(Lib)] public static extern int FT_Render_Glyph(IntPtr slot, RenderMode render_mode);

        public static void Check(int error)
        {
            if (error != 0)
                throw new FreeTypeException(error);
        }

        public static T Read<T>(IntPtr record)
        {
            return (T)Marshal.PtrToStructure(record, typeof(T));
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct FT_Generic
    {
        public IntPtr data;
        public IntPtr finalizer;
    }

    // FT_FaceRec up to its size field.
    [StructLayout(LayoutKind.Sequential)]
    internal struct FT_FaceRec
    {
        public long num_faces, face_index, face_flags, style_flags, num_glyphs;
        public IntPtr family_name, style_name;
        public int num_fixed_sizes;
        public IntPtr available_sizes;
        public int num_charmaps;
        public IntPtr charmaps;
        public FT_Generic generic;
        public long bbox_xMin, bbox_yMin, bbox_xMax, bbox_yMax;
        public ushort units_per_EM;
        public short ascender, descender, height, max_advance_width, max_advance_height, underline_position, underline_thickness;
        public IntPtr glyph, size;
    }

    // FT_SizeRec up to its y_ppem.
    [StructLayout(LayoutKind.Sequential)]
    internal struct FT_SizeRec
    {
        public IntPtr face;
        public FT_Generic generic;
        public ushort x_ppem, y_ppem;
    }

    // FT_GlyphSlotRec up to its bitmap_top.
    [StructLayout(LayoutKind.Sequential)]
    internal struct FT_GlyphSlotRec
    {
        public IntPtr library, face, next;
        public uint glyph_index;
        public FT_Generic generic;
        public long metrics_width, metrics_height, horiBearingX, horiBearingY, horiAdvance, vertBearingX, vertBearingY, vertAdvance;
        public long linearHoriAdvance, linearVertAdvance;
        public FTVector advance;
        public int format;
        public FTBitmap bitmap;
        public int bitmap_left, bitmap_top;
    }
}
