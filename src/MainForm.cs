/*
 * Renders the characters of a UTF-8 text file with a FreeType font into a texture atlas and saves
 * it as a PNG, plus a JSON glyph table with the same base name. Dropping files onto the form
 * supplies the font and the text; loadFont picks a Unicode charmap or falls back to Shift-JIS and
 * swaps the code converters to match. SaveButton_Click lays the text out in a grid of square cells
 * and fills that grid eight times, once for each bit of every 8-bit pixel. addGlyph records each
 * placed glyph in glyphs_, and WriteJson then serializes that table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using SharpFont;
using Encoding = System.Text.Encoding;

namespace FontTex1Bit
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Maps a code in the active FreeType charmap back to a Unicode value; loadFont sets it to
        /// Passthrough or ToUnicode.
        /// </summary>
        private delegate UInt32 ConvertCode(UInt32 code);
        /// <summary>
        /// Turns the character at index in the text into a code for the active charmap, which
        /// GetCharIndex then looks up.
        /// </summary>
        private delegate UInt32 ConvertFTCode(char[] uni, UInt32 index);
        /// <summary>
        /// Placement and metrics of one atlas glyph, which WriteJson writes as nine numbers in the
        /// order plane, x, y, width, height, renderLeft, renderTop, advanceX, advanceY.
        /// </summary>
        private class Glyph
        {
            /// <summary>
            /// Bit index, 0 to 7, of the pixel byte that holds this glyph.
            /// </summary>
            public int plane;
            public int x;
            public int y;
            public int width;
            public int height;
            /// <summary>
            /// Pixels from the line's ascender down to the top row of the bitmap; see addGlyph.
            /// </summary>
            public int renderTop;
            public int renderLeft;
            public int advanceX;
            public int advanceY;
        }
        /// <summary>
        /// Keyed by the character's UTF-16 code unit, not by its charmap code; cleared at the start
        /// of each save.
        /// </summary>
        private Dictionary<UInt32, Glyph> glyphs_;
        private Library freetype_;
        private Face face_;
        /// <summary>
        /// Text from ReadText with line breaks removed; it stays null until a .txt file is dropped,
        /// which SaveButton_Click checks.
        /// </summary>
        private char[] outputtext_;

        private ConvertCode FromFTCode;
        private ConvertFTCode ToFTCode;
        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            freetype_ = new Library();
            face_ = null;
            outputtext_ = null;
            // Index 5 is the 2048 entry, and it matches texsizetable in SaveButton_Click, so the
            // two lists must stay in the same order.
            TexSizeComboBox.SelectedIndex = 5;
            glyphs_ = new Dictionary<UInt32, Glyph>();

            FromFTCode = Passthrough;
            ToFTCode = Passthrough;
        }

        private static UInt32 Passthrough(UInt32 code){
            return code;
        }

        /// <summary>
        /// Returns the UTF-16 code unit as the code, so a character outside the Basic Multilingual
        /// Plane is looked up as two separate surrogate units.
        /// </summary>
        private static UInt32 Passthrough(char[] uni, UInt32 index){
            return uni[index];
        }

        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            // The drop is accepted if any file has a .ttf, .otf or .txt extension; otherwise the
            // effect is left unchanged.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)){
                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string filename in filenames){
                    string extension = Path.GetExtension(filename).ToLower();
                    if (extension.Equals(".ttf") || extension.Equals(".otf") || extension.Equals(".txt")){
                        e.Effect = DragDropEffects.Copy;
                        break;
                    }
                }
            }
        }

        private char[] ReadText(string filename){
            StreamReader sr = new StreamReader(filename, Encoding.GetEncoding("utf-8"));
            string text = sr.ReadToEnd();
            sr.Close();
            // Line breaks are stripped so that they take no atlas cell; spaces and tabs are kept
            // and each fills one.
            text = text.Replace("\r\n", "");
            text = text.Replace("\n", "");
            text = text.Replace("\r", "");
            return text.ToCharArray();
        }

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Only the first dropped file is used, and any file that is not .txt, whatever its
            // extension, goes to loadFont.
            string head = filenames[0];
            if (File.Exists(head))
            {
                string extension = Path.GetExtension(head).ToLower();
                if (extension.Equals(".txt")){
                    TextFileTextBox.Text = head;
                    outputtext_ = ReadText(head);
                }else
                    loadFont(head);
            }
        }

        private void loadFont(string file)
        {
            var oldface = face_;
            // The new face is opened before the old one is disposed, so if NewFace throws, face_
            // still holds the previous font.
            face_ = freetype_.NewFace(file, 0);
            if (oldface != null)
                oldface.Dispose();
            face_.Generic = new Generic(IntPtr.Zero, OnFaceDestroyed);
            try
            {
                // Throws FreeTypeException when the font has no Unicode charmap; the catch then
                // selects Shift-JIS and swaps both converters, and if that also throws, the new
                // face is already in face_ and the labels are left as they were.
                face_.SelectCharmap(SharpFont.Encoding.Unicode);
                FromFTCode = Passthrough;
                ToFTCode = Passthrough;
            }
            catch (FreeTypeException)
            {
                face_.SelectCharmap(SharpFont.Encoding.Sjis);
                FromFTCode = ToUnicode;
                ToFTCode = ToShiftJis;
            }

            FamilyNameLabel.Text = face_.FamilyName;
            StyleNameLabel.Text = face_.StyleName;
            FaceCountLabel.Text = face_.FaceCount.ToString();
        }

        /// <summary>
        /// Empty callback that loadFont registers through the face's Generic.
        /// </summary>
        public static void OnFaceDestroyed(IntPtr face){}

        /// <summary>
        /// Splits the value into big-endian bytes, using as few bytes as its size needs, decodes
        /// them with code page 932 and returns the first UTF-16 unit; for example, 0x1234 becomes
        /// the bytes 0x12 and 0x34.
        /// </summary>
        private static UInt32 ToUnicode(UInt32 shiftjis){
            if (shiftjis <= 0xFF){
                byte[] shiftjisbytes = { (byte)((shiftjis >> 0) & 0xFF) };
                string str = Encoding.GetEncoding(932).GetString(shiftjisbytes);
                return str[0];
            }else if (shiftjis <= 0xFFFF){
                byte[] shiftjisbytes = { (byte)((shiftjis >> 8) & 0xFF), (byte)((shiftjis >> 0) & 0xFF) };
                string str = Encoding.GetEncoding(932).GetString(shiftjisbytes);
                return str[0];
            }else if (shiftjis <= 0xFFFFFF){
                byte[] shiftjisbytes = { (byte)((shiftjis >> 16) & 0xFF), (byte)((shiftjis >> 8) & 0xFF), (byte)((shiftjis >> 0) & 0xFF) };
                string str = Encoding.GetEncoding(932).GetString(shiftjisbytes);
                return str[0];
            }else{
                byte[] shiftjisbytes = { (byte)((shiftjis >> 24) & 0xFF), (byte)((shiftjis >> 16) & 0xFF), (byte)((shiftjis >> 8) & 0xFF), (byte)((shiftjis >> 0) & 0xFF) };
                string str = Encoding.GetEncoding(932).GetString(shiftjisbytes);
                return str[0];
            }
        }

        /// <summary>
        /// Encodes the single character at index with code page 932 and packs the bytes big-endian,
        /// so the bytes 0x12 and 0x34 give 0x1234, and a one-byte result is returned as it is.
        /// </summary>
        private static UInt32 ToShiftJis(char[] uni, UInt32 index){
            Encoding enc = Encoding.GetEncoding(932);
            byte[] bytes = enc.GetBytes(uni, (int)index, 1);
            UInt32 r = 0;
            for (int i = 0; i < bytes.Length; i++){
                r |= bytes[i];
                if ((i+1) != bytes.Length)r <<= 8;
            }
            return r;
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (face_ == null){
                MessageBox.Show("フォントが読み込まれていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }else if (outputtext_ == null){
                MessageBox.Show("出力文字テーブルファイルが読み込まれていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The value stays -1 when parsing fails, so non-numeric input gets the same error as
            // zero or a negative height.
            int fontheight = -1;
            try
            {
                fontheight = int.Parse(FontHeightTextBox.Text);
            }
            catch (Exception) {
            }

            if (fontheight <= 0)
            {
                MessageBox.Show("文字高さが不正な値です。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Cleared before the dialog opens, so a cancelled save still empties the table.
            glyphs_.Clear();

            int[] texsizetable = { 64, 128, 256, 512, 1024, 2048, 4096 };
            int texsize = texsizetable[TexSizeComboBox.SelectedIndex];

            if (SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string savefilename = SaveFileDialog.FileName;

                // A width of 0 makes FreeType use the height for both dimensions.
                face_.SetPixelSizes( 0, (UInt32)fontheight);

                System.Drawing.Bitmap image = new Bitmap(texsize, texsize, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);

                System.Drawing.Imaging.ColorPalette pal = image.Palette;
                // Each palette index maps to black with an alpha equal to the index, so the pixel
                // byte that holds the plane bits becomes that pixel's alpha.
                for (int i = 0; i < 256; ++i){
                    pal.Entries[i] = System.Drawing.Color.FromArgb(i, 0, 0, 0);
                }
                image.Palette = pal;

                // Adds one pixel of margin on each side of a glyph; with the default height of 62
                // a cell is 64 pixels, which gives 32 by 32 cells on a 2048 texture, 1024 cells
                // per plane and 8192 over all eight planes.
                int pitch = fontheight + 2;
                var dstBitmapData = image.LockBits(
                    new Rectangle(0, 0, texsize, texsize),
                    System.Drawing.Imaging.ImageLockMode.ReadWrite,
                    System.Drawing.Imaging.PixelFormat.Format8bppIndexed);

                var dstPtr = dstBitmapData.Scan0;

                var dstLen = Math.Abs(dstBitmapData.Stride) * image.Height;
                byte[] dstBmp = new byte[dstLen];

                // All drawing goes into this managed copy, which is copied back into the locked
                // bits before UnlockBits.
                System.Runtime.InteropServices.Marshal.Copy(dstPtr, dstBmp, 0, dstLen);

                // Starts at the first character of the text file; the count carries on across all
                // eight planes.
                UInt32 index = 0;
                // Every plane reuses the same cell grid and fills one bit of each pixel byte, so
                // eight characters share each cell position; the loop bounds keep only whole cells
                // and leave any leftover strip at the right and bottom empty.
                for (int plane = 0; plane < 8; plane++){
                    for (int y = 0; y < image.Height - pitch + 1; y += pitch){
                        for (int x = 0; x < image.Width - pitch + 1; x += pitch){
                            // Once the text runs out, the remaining cells stay empty; text that is
                            // longer than the grid can hold is cut off with no message.
                            if (index >= outputtext_.Length)
                                continue;

                            // The glyph must be loaded and rendered before addGlyph runs, because
                            // addGlyph reads its metrics from face_.Glyph.
                            UInt32 fontidx = face_.GetCharIndex(ToFTCode(outputtext_, index));
                            face_.LoadGlyph(fontidx, LoadFlags.Default, LoadTarget.Normal);
                            face_.Glyph.RenderGlyph(RenderMode.Mono);

                            int w = face_.Glyph.Bitmap.Width;
                            int h = face_.Glyph.Bitmap.Rows;

                            // An empty bitmap takes up a cell but gets no JSON entry; FreeType's mono mode
                            // gives a space a blank 1x1 bitmap, which gets one.
                            if (w > 0 && h > 0){
                                var srcPitch = face_.Glyph.Bitmap.Pitch;
                                var srcPtr = face_.Glyph.Bitmap.Buffer;

                                byte[] buf = new byte[h * srcPitch];
                                System.Runtime.InteropServices.Marshal.Copy(srcPtr, buf, 0, buf.Length);

                                // A glyph taller or wider than the cell is written past it, since
                                // copyImage clips to the texture but not to the cell.
                                copyImage(x + 1, y + 1, image.Width, image.Height, dstBitmapData.Stride, plane, dstBmp, buf, w, h, srcPitch);

                                // Keyed by the text's UTF-16 unit; a repeated character is drawn
                                // again in its own cell, but only its first placement is recorded.
                                addGlyph(outputtext_[index], plane, x + 1, y + 1, w, h);
                            }

                            index++;
                        }
                    }
                }
                System.Runtime.InteropServices.Marshal.Copy(dstBmp, 0, dstPtr, dstLen);
                image.UnlockBits(dstBitmapData);

                image.Save(savefilename, System.Drawing.Imaging.ImageFormat.Png);
                image.Dispose();

                WriteJson(savefilename);
            }
        }

        /// <summary>
        /// Rounds a 26.6 fixed-point value to whole pixels; for example, 100 (1.5625) becomes (100
        /// + 32) &gt;&gt; 6 = 2.
        /// </summary>
        private static int FT_PosToInt(int x){
            return (((x)+32) >> 6);
        }

        /// <summary>
        /// Must run right after the glyph is rendered, because every metric below is read from
        /// face_.Glyph.
        /// </summary>
        private void addGlyph(UInt32 index, int plane, int x, int y, int w, int h){
            if (glyphs_.ContainsKey(index)){
                return;
            }

            var glyph = new Glyph();
            glyph.plane = plane;
            glyph.x = x;
            glyph.y = y;
            glyph.width = w;
            glyph.height = h;
            // Converts the ascender from font units to pixels with integer division, which
            // truncates; for example, an ascender of 880 at 62 pixels per em with 1000 units per
            // em gives 54560 / 1000 = 54, and a BitmapTop of 50 then gives a renderTop of 4.
            var ascender = (face_.Ascender * face_.Size.Metrics.NominalHeight) / face_.UnitsPerEM;
            glyph.renderTop = ascender - face_.Glyph.BitmapTop;
            glyph.renderLeft = face_.Glyph.BitmapLeft;
            // The advance values are cast straight from the glyph slot, with no unit conversion
            // here.
            glyph.advanceX = (int)face_.Glyph.Advance.X;
            glyph.advanceY = (int)face_.Glyph.Advance.Y;

            glyphs_.Add(index, glyph);
        }

        private void WriteJson(string filename){
            var jsonname = Path.ChangeExtension(filename, ".json");

            // No JSON is written when no glyph had a non-empty bitmap, and any existing file with
            // that name is left as it was.
            if (glyphs_.Count > 0){
                // Parses again the height that SaveButton_Click has already validated.
                var fontheight = int.Parse(FontHeightTextBox.Text);
                StreamWriter sw = new StreamWriter(jsonname, false, Encoding.UTF8);

                sw.WriteLine("{");

                sw.WriteLine("\"height\":" + fontheight + ",");

                sw.WriteLine("\"glyph\":[");

                int count = glyphs_.Count;
                int current = 0;
                // Writes one object per glyph, keyed by the decimal code unit, such as
                // {"65":[...]}, with a comma after every entry but the last.
                foreach (var it in glyphs_){
                    var index = it.Key;
                    sw.Write("\t{\"" + index+"\":[");

                    var glyph = it.Value;
                    sw.Write(glyph.plane + "," + glyph.x + "," + glyph.y + "," + glyph.width + "," + glyph.height + "," + glyph.renderLeft + "," + glyph.renderTop + "," + glyph.advanceX + "," + glyph.advanceY);
                    current++;
                    if (current != count){
                        sw.WriteLine("]},");
                    }else{
                        sw.WriteLine("]}");
                    }
                }

                sw.WriteLine("]}");

                sw.Close();
            }
        }

        /// <summary>
        /// ORs one bit plane of a packed 1-bit source into the 8-bit destination, so the other
        /// planes' bits in each byte are kept; it clips to the texture size w by h but not to the
        /// cell.
        /// </summary>
        public void copyImage(int x, int y, int w, int h, int stride, int plane, byte[] dst, byte[] src, int srcw, int srch, int srcpitch){
            int dstoffset = stride * y + x;
            for (int row = 0; row < srch && y + row < h; row++){
                int dstindex = dstoffset;
                for (int column = 0; column < srcw && x + column < w; column++){
                    // For example, column 10 gives remain 2, shift 5 and the mask 0x20 on source
                    // byte 1, which puts the pixel in bit 0 before it moves to the plane's bit.
                    int remain = column % 8;
                    int shift = 7 - remain;
                    // FreeType mono bitmaps pack 8 pixels per byte with the leftmost pixel in the
                    // high bit; this pulls one pixel out and shifts it to the plane's bit of the
                    // destination byte.
                    byte pixel = (byte)(((src[row * srcpitch + column / 8] & (0x80 >> remain)) >> shift) << plane);
                    dst[dstindex] |= (byte)(pixel & (1 << plane));
                    dstindex++;
                }
                dstoffset += stride;
            }
        }

        /// <summary>
        /// Copies one source byte per pixel and overwrites the destination bytes, so unlike
        /// copyImage it does not combine planes; it does no clipping, so the source must fit inside
        /// the destination.
        /// </summary>
        public void copyImageNormal(int x, int y, int w, int h, int stride, int plane, byte[] dst, byte[] src, int srcw, int srch, int srcpitch)
        {
            int dstoffset = stride * y + x;
            for (int row = 0; row < srch; row++){
                int dstindex = dstoffset;
                for (int column = 0; column < srcw; column++){
                    dst[dstindex] = src[row * srcpitch + column];
                    dstindex++;
                }
                dstoffset += stride;
            }
        }
    }
}
