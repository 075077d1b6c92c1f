// Stand-in for the SharpFont package: a face's glyph slot, read from its FT_GlyphSlotRec.
using System;
using System.Runtime.InteropServices;

namespace SharpFont
{
    public sealed class GlyphSlot
    {
        private readonly IntPtr handle_;

        internal GlyphSlot(IntPtr handle)
        {
            handle_ = handle;
        }

        private FT_GlyphSlotRec Rec => FT.Read<FT_GlyphSlotRec>(handle_);

        public FTBitmap Bitmap => Rec.bitmap;
        public int BitmapLeft => Rec.bitmap_left;
        public int BitmapTop => Rec.bitmap_top;
        // In FreeType's 26.6 fixed point, 64 units a pixel.
        public FTVector Advance => Rec.advance;

        public void RenderGlyph(RenderMode mode)
        {
            FT.Check(FT.FT_Render_Glyph(handle_, mode));
        }
    }

    // FT_Bitmap, as laid out in FreeType's headers.
    [StructLayout(LayoutKind.Sequential)]
    public struct FTBitmap
    {
        private uint rows, width;
        private int pitch;
        private IntPtr buffer;
        private ushort num_grays;
        private byte pixel_mode, palette_mode;
        private IntPtr palette;

        public int Rows => (int)rows;
        public int Width => (int)width;
        public int Pitch => pitch;
        public IntPtr Buffer => buffer;
    }

    // FT_Vector: two FT_Pos.
    [StructLayout(LayoutKind.Sequential)]
    public struct FTVector
    {
        public long X, Y;
    }
}
