// Stand-in for the SharpFont package: a FreeType library instance.
using System;

namespace SharpFont
{
    /// <summary>
    /// Unlike SharpFont's Library, this stub has no Dispose, so FT_Done_FreeType is never called.
    /// </summary>
    public sealed class Library
    {
        private readonly IntPtr handle_;

        public Library()
        {
            FT.Check(FT.FT_Init_FreeType(out handle_));
        }

        public Face NewFace(string path, int faceIndex)
        {
            IntPtr face;
            FT.Check(FT.FT_New_Face(handle_, path, faceIndex, out face));
            return new Face(face);
        }
    }
}
