using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SharpFont;
using Xunit;

namespace FontTex1Bit.Tests
{
    public class SaveTests : IDisposable
    {
        // Height 14 on a 64 texture: cells of 16 pixels, 4 by 4 to a plane.
        private const int Height = 14, Pitch = 16, TexSize = 64;
        private readonly string dir_ = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public void Dispose()
        {
            Directory.Delete(dir_, true);
        }

        // Drops the font and a table of text, sets the height and the texture size, and presses 保存.
        private string Save(TestForm form, string font, string text, string height, string png)
        {
            if (font != null)
                form.Drop(font);
            if (text != null)
            {
                var table = Path.Combine(dir_, "table.txt");
                File.WriteAllText(table, text);
                form.Drop(table);
            }
            form.Controls["FontHeightTextBox"].Text = height;
            ((ComboBox)form.Controls["TexSizeComboBox"]).SelectedIndex = 0;
            return form.Save(png);
        }

        private static byte[] ReadPixelIndices(string png)
        {
            using (var image = new Bitmap(png))
            {
                Assert.Equal(new Size(TexSize, TexSize), image.Size);
                Assert.Equal(PixelFormat.Format8bppIndexed, image.PixelFormat);
                var data = image.LockBits(new Rectangle(0, 0, TexSize, TexSize), ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);
                var pixels = new byte[TexSize * TexSize];
                for (int y = 0; y < TexSize; y++)
                    Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * TexSize, TexSize);
                image.UnlockBits(data);
                return pixels;
            }
        }

        // Saves the table and checks the atlas against FreeType's own mono rendering of each
        // character: its JSON entry, its bits in the plane and cell of its place in the table, and
        // no other bit set.
        private void AssertAtlas(string font, Encoding charmap, Func<char, uint> code, string text)
        {
            var png = Path.Combine(dir_, "atlas.png");
            using (var form = new TestForm())
                Assert.Null(Save(form, font, text, Height.ToString(), png));

            var json = File.ReadAllText(Path.ChangeExtension(png, ".json"));
            Assert.Equal(Height.ToString(), Regex.Match(json, "\"height\":(\\d+),").Groups[1].Value);
            var entries = Regex.Matches(json, "\\{\"(\\d+)\":\\[([-\\d,]+)\\]\\}").Cast<Match>()
                .ToDictionary(m => (char)int.Parse(m.Groups[1].Value), m => m.Groups[2].Value.Split(',').Select(int.Parse).ToArray());
            var table = text.Replace("\n", "");

            var pixels = ReadPixelIndices(png);
            var face = new Library().NewFace(font, 0);
            face.SelectCharmap(charmap);
            face.SetPixelSizes(0, Height);
            int bits = 0;
            var placed = new List<char>();
            for (int k = 0; k < table.Length; k++)
            {
                face.LoadGlyph(face.GetCharIndex(code(table[k])), LoadFlags.Default, LoadTarget.Normal);
                face.Glyph.RenderGlyph(RenderMode.Mono);
                var bitmap = face.Glyph.Bitmap;
                var buffer = new byte[bitmap.Rows * bitmap.Pitch];
                Marshal.Copy(bitmap.Buffer, buffer, 0, buffer.Length);
                int plane = k / 16, x = 1 + k % 4 * Pitch, y = 1 + k % 16 / 4 * Pitch;
                // Only what lies inside the texture is drawn.
                for (int row = 0; row < bitmap.Rows && y + row < TexSize; row++)
                    for (int col = 0; col < bitmap.Width && x + col < TexSize; col++)
                    {
                        int bit = (buffer[row * bitmap.Pitch + col / 8] >> (7 - col % 8)) & 1;
                        Assert.Equal(bit, (pixels[(y + row) * TexSize + x + col] >> plane) & 1);
                        bits += bit;
                    }
                // Only a character's first copy with a non-empty bitmap gets an entry.
                if (table.IndexOf(table[k]) == k && bitmap.Width > 0 && bitmap.Rows > 0)
                {
                    placed.Add(table[k]);
                    var top = face.Ascender * face.Size.Metrics.NominalHeight / face.UnitsPerEM - face.Glyph.BitmapTop;
                    Assert.Equal(new[] { plane, x, y, bitmap.Width, bitmap.Rows, face.Glyph.BitmapLeft, top, (int)face.Glyph.Advance.X, (int)face.Glyph.Advance.Y }, entries[table[k]]);
                }
            }
            face.Dispose();
            Assert.Equal(placed.OrderBy(c => c), entries.Keys.OrderBy(c => c));
            Assert.True(bits > 0);
            Assert.Equal(bits, pixels.Sum(p => Enumerable.Range(0, 8).Count(b => (p >> b & 1) == 1)));
        }

        [Fact]
        public void Save_WritesEveryCharacterIntoItsPlaneAndCell_AndItsMetrics()
        {
            // 22 characters: plane 1 is used too; a space and a second 'A' take cells too.
            AssertAtlas(TestForm.DejaVuSans, Encoding.Unicode, c => c, "ABCDEFGHIJ KLM\nNOPQRSTA");
        }

        [Fact]
        public void Save_ClipsGlyphsOverTheTexturesEdge()
        {
            // At height 14 'Ǆ' is 18 pixels wide and 'Ĵ' 17 tall: in the last column and the last
            // row they reach past the texture's right edge and bottom.
            AssertAtlas(TestForm.DejaVuSans, Encoding.Unicode, c => c, "ABCǄEFGHIJKLĴNOǄ");
        }

        [Fact]
        public void Save_ThroughShiftJisOnlyFont_FindsItsGlyphs()
        {
            AssertAtlas(TestForm.SjisOnly, Encoding.Sjis, c => c == '×' ? 0x817Eu : c, "A×");
        }

        [Theory]
        [InlineData(false, true, "14", "フォントが読み込まれていません。")]
        [InlineData(true, false, "14", "出力文字テーブルファイルが読み込まれていません。")]
        [InlineData(true, true, "abc", "文字高さが不正な値です。")]
        [InlineData(true, true, "0", "文字高さが不正な値です。")]
        public void Save_WithBadInput_ShowsErrorAndWritesNothing(bool font, bool table, string height, string error)
        {
            var png = Path.Combine(dir_, "atlas.png");
            using (var form = new TestForm())
                Assert.Equal(error, Save(form, font ? TestForm.DejaVuSans : null, table ? "AB" : null, height, png));
            Assert.False(File.Exists(png) || File.Exists(Path.ChangeExtension(png, ".json")));
        }
    }
}
