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
    }
}
