// Drives MainForm as a user does: drops through the drag handlers that the designer wires, and
// answers the modal dialogs that 保存 opens from a WinForms timer, which ticks inside their loop.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FontTex1Bit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FontTex1Bit.Tests
{
    internal class TestForm : MainForm
    {
        public const string DejaVuSans = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
        public static readonly string SjisOnly = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SjisOnly.ttf");

        public TestForm()
        {
            Show();
        }

        public string Read(string control)
        {
            return Controls[control].Text;
        }

        private static DragEventArgs FileDrop(string path)
        {
            return new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
        }

        public DragDropEffects DragEffect(string path)
        {
            var e = FileDrop(path);
            OnDragEnter(e);
            return e.Effect;
        }

        public void Drop(string path)
        {
            OnDragDrop(FileDrop(path));
        }

        // Presses 保存. A save dialog gets pngPath as its file name; a message box is read and
        // closed, and its text returned (null when none opened).
        public string Save(string pngPath)
        {
            string message = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != this && f.Visible);
                if (dialog == null)
                    return;
                timer.Stop();
                // Mono's MessageBox form keeps its text in this field; its file dialog has a
                // plain ComboBox for the file name.
                var text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                    message = (string)text.GetValue(dialog);
                else
                    dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = pngPath;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            timer.Start();
            ((Button)Controls["SaveButton"]).PerformClick();
            timer.Dispose();
            return message;
        }
    }
}
