/*
 * xUnit checks of MainForm, each run through its own TestForm, which is shown on creation and
 * disposed when its using block ends. They cover the window's starting title, labels and defaults,
 * the family name, style name and face count shown after a font file is dropped, the path shown
 * after a text table is dropped, and which dragged file extensions are taken for copying.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace FontTex1Bit.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void Start_ShowsWindowWithDefaults()
        {
            using (var form = new TestForm())
            {
                Assert.Equal("Font Texture 1Bit", form.Text);
                Assert.Equal("Unload", form.Read("FamilyNameLabel"));
                Assert.Equal("0", form.Read("FaceCountLabel"));
                Assert.Equal("Unload", form.Read("StyleNameLabel"));
                Assert.Equal("62", form.Read("FontHeightTextBox"));
                Assert.Equal("2048", form.Read("TexSizeComboBox"));
                Assert.Equal("保存", form.Read("SaveButton"));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DropFont_ShowsItsNamesAndFaceCount(bool sjisOnly)
        {
            using (var form = new TestForm())
            {
                // The Shift-JIS-only font has no Unicode charmap, so it loads through the fallback.
                form.Drop(sjisOnly ? TestForm.SjisOnly : TestForm.DejaVuSans);
                // Both cases expect the same names, so the Shift-JIS-only test font must carry
                // DejaVu Sans's family and style names.
                Assert.Equal("DejaVu Sans", form.Read("FamilyNameLabel"));
                Assert.Equal("1", form.Read("FaceCountLabel"));
                Assert.Equal("Book", form.Read("StyleNameLabel"));
            }
        }

        [Fact]
        public void DropText_ShowsPathAndSetsTable()
        {
            // GetTempFileName makes a name without the .txt ending, so .txt is appended to get a
            // path whose extension the drop handler takes as a table.
            var table = Path.GetTempFileName() + ".txt";
            File.WriteAllText(table, "AB\nC\n");
            using (var form = new TestForm())
            {
                // The font goes in first because 保存 reports a missing font before it checks for a
                // table.
                form.Drop(TestForm.DejaVuSans);
                form.Drop(table);
                Assert.Equal(table, form.Read("TextFileTextBox"));
                // With a table set, 保存 gets past the table check to the height check.
                form.Controls["FontHeightTextBox"].Text = "";
                // No PNG path is needed: the height check stops 保存 before any save dialog, and the
                // returned text is the message box's.
                Assert.Equal("文字高さが不正な値です。", form.Save(null));
            }
        }

        [Fact]
        public void DragEnter_TakesFontsAndText_RefusesOtherFiles()
        {
            using (var form = new TestForm())
            {
                foreach (var path in new[] { "a.ttf", "b.otf", "c.TXT" })
                    Assert.Equal(DragDropEffects.Copy, form.DragEffect(path));
                Assert.Equal(DragDropEffects.None, form.DragEffect("d.png"));
            }
        }
    }
}
