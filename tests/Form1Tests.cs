using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralrinia.DevSuite.Components.Ribbon;
using RTE.My;
using Xunit;

namespace RTE.Tests
{
    public class Form1Tests
    {
        internal static Form1 Start()
        {
            Form1 form = MyProject.Forms.Form1;
            Ui.Show(form);
            return form;
        }

        internal static void PressButton(Form dialog, string text)
        {
            Ui.Find<Button>(dialog, b => b.Text == text).PerformClick();
        }

        private static void ChooseFile(Form dialog, string path, string button)
        {
            Label label = Ui.Find<Label>(dialog, l => l.Text == "File name:");
            Ui.Find<ComboBox>(dialog, c => c.Top == label.Top).Text = path;
            PressButton(dialog, button);
        }

        internal static void ClickTab(Form1 form, QRibbonPage page)
        {
            Ui.Click(form.QRibbon1, Ui.Centre(form.QRibbon1.GetTabBounds(page)));
        }

        [Fact]
        public void StartShowsCaptionRibbonEditorAndStatusBar_AndEachTabShowsItsPage()
        {
            using (Form1 form = Start())
            {
                Assert.Equal("RichTextEditor", form.QRibbonCaption1.Text);
                Assert.True(form.QRibbonCaption1.Visible && form.RichTextBox1.Visible && form.QStatusBar1.Visible);
                QRibbonPage[] pages = { form.QRibbonPage1, form.QRibbonPage2, form.QRibbonPage3, form.QRibbonPage4 };
                Assert.Equal(new[] { "Home", "Format", "Print", "About and Help" }, pages.Select(p => p.Text));
                List<object> activated = new List<object>();
                foreach (QRibbonPage page in pages)
                {
                    page.Activated += (sender, e) => activated.Add(sender);
                }
                foreach (QRibbonPage page in pages.Skip(1).Concat(pages.Take(1)))
                {
                    ClickTab(form, page);
                    Assert.Same(page, activated.Last());
                    Assert.All(pages, p => Assert.Equal(p == page, p.Visible));
                    Assert.All(page.Items.OfType<QRibbonPanel>().SelectMany(p => p.Items.OfType<QRibbonItem>()), i => Assert.True(i.Visible));
                }
                Assert.Equal(4, activated.Count);
            }
        }

        [Fact]
        public void CopyCutAndPasteWorkOnTheSelectionAndTheClipboard_AndUndoRedoTheCut()
        {
            using (Form1 form = Start())
            {
                RichTextBox editor = form.RichTextBox1;
                editor.Text = "hello world";
                editor.Select(6, 5);
                Ui.Click(form.QRibbonItem2);
                Assert.Equal("world", Clipboard.GetText());
                editor.Select(0, 6);
                Ui.Click(form.QRibbonItem3);
                Assert.Equal("world", editor.Text);
                Assert.Equal("hello ", Clipboard.GetText());
                Ui.Click(form.QButton1);
                Assert.Equal("hello world", editor.Text);
                Ui.Click(form.QButton2);
                Assert.Equal("world", editor.Text);
                Clipboard.SetText("new ");
                editor.Select(0, 0);
                Ui.Click(form.QRibbonItem1);
                Assert.Equal("new world", editor.Text);
            }
        }

        [Fact]
        public void SaveWritesTheEditorTextToTheChosenFile_AndCancelWritesNothing()
        {
            string path = Path.Combine(Path.GetTempPath(), "rte-" + Guid.NewGuid() + ".txt");
            using (Form1 form = Start())
            {
                form.RichTextBox1.Text = "saved text";
                Ui.AnswerNextDialog(dialog => ChooseFile(dialog, path, "Save"));
                Ui.Click(form.QRibbonItem4);
                Assert.Equal("saved text", File.ReadAllText(path));
                form.RichTextBox1.Text = "changed";
                Ui.AnswerNextDialog(dialog => PressButton(dialog, "Cancel"));
                Ui.Click(form.QRibbonItem4);
                Assert.Equal("saved text", File.ReadAllText(path));
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f != form && f.Visible);
            }
            File.Delete(path);
        }

        [Fact]
        public void SaveToAPlaceThatCannotBeWrittenShowsTheError()
        {
            using (Form1 form = Start())
            {
                Form box = null;
                Ui.AnswerNextDialog(dialog =>
                {
                    Ui.AnswerNextDialog(shown => { box = shown; PressButton(shown, "OK"); });
                    ChooseFile(dialog, "/proc/rte-denied.txt", "Save");
                });
                Ui.Click(form.QRibbonItem4);
                Assert.Equal("Save", box?.Text);
                Assert.Null(Ui.Find<Label>(box, l => l.Text == "File name:"));
            }
        }

        [Fact]
        public void OpenPutsTheChosenFileInTheEditor_AndCancelKeepsIt()
        {
            string path = Path.Combine(Path.GetTempPath(), "rte-" + Guid.NewGuid() + ".txt");
            File.WriteAllText(path, "opened text");
            using (Form1 form = Start())
            {
                Ui.AnswerNextDialog(dialog => ChooseFile(dialog, path, "Open"));
                Ui.Click(form.QRibbonItem6);
                Assert.Equal("opened text", form.RichTextBox1.Text);
                Ui.AnswerNextDialog(dialog => PressButton(dialog, "Cancel"));
                Ui.Click(form.QRibbonItem6);
                Assert.Equal("opened text", form.RichTextBox1.Text);
            }
            File.Delete(path);
        }

        [Fact]
        public void SpecifyFontOnHomeAndFormatSetsTheChosenFont_AndCancelKeepsIt()
        {
            using (Form1 form = Start())
            {
                foreach (string size in new[] { "20", "24" })
                {
                    QRibbonItem item = size == "20" ? form.QRibbonItem7 : form.QRibbonItem13;
                    ClickTab(form, (QRibbonPage)item.Parent.Parent);
                    Ui.AnswerNextDialog(dialog =>
                    {
                        Ui.Find<ListBox>(dialog, l => l.Items.Contains(size)).SelectedItem = size;
                        PressButton(dialog, "OK");
                    });
                    Ui.Click(item);
                    Assert.Equal(float.Parse(size), form.RichTextBox1.Font.Size);
                    Ui.AnswerNextDialog(dialog => PressButton(dialog, "Cancel"));
                    Ui.Click(item);
                    Assert.Equal(float.Parse(size), form.RichTextBox1.Font.Size);
                }
            }
        }

        [Fact]
        public void BackgroundOnHomeAndFormatSetsTheChosenColour()
        {
            using (Form1 form = Start())
            {
                foreach (QRibbonItem item in new[] { form.QRibbonItem9, form.QRibbonItem14 })
                {
                    Color before = form.RichTextBox1.BackColor;
                    ClickTab(form, (QRibbonPage)item.Parent.Parent);
                    Ui.AnswerNextDialog(dialog =>
                    {
                        Ui.Click(Ui.Find<Control>(dialog, c => c.GetType().Name == "SmallColorControl" && c.Top == 38 && c.Left == (item == form.QRibbonItem9 ? 50 : 100)));
                        PressButton(dialog, "OK");
                    });
                    Ui.Click(item);
                    Assert.NotEqual(before, form.RichTextBox1.BackColor);
                    Assert.Equal(form.ColorDialog1.Color, form.RichTextBox1.BackColor);
                }
            }
        }

        [Fact]
        public void CaptionButtonsMaximizeRestoreAndMinimizeTheWindow()
        {
            using (Form1 form = Start())
            {
                QRibbonCaption caption = form.QRibbonCaption1;
                foreach (FormWindowState state in new[] { FormWindowState.Maximized, FormWindowState.Normal, FormWindowState.Minimized })
                {
                    QRibbonCaption.CaptionButton button = state == FormWindowState.Minimized ? QRibbonCaption.CaptionButton.Minimize : QRibbonCaption.CaptionButton.Maximize;
                    Ui.Click(caption, Ui.Centre(caption.GetButtonBounds(button)));
                    Assert.Equal(state, form.WindowState);
                }
            }
        }

        [Fact]
        public void CaptionDragMovesTheWindow_AndCloseEndsTheProgram()
        {
            Form1 form = null;
            Point moved = Point.Empty;
            Timer timer = new Timer();
            timer.Interval = 300;
            timer.Tick += delegate
            {
                timer.Dispose();
                form = MyProject.Forms.Form1;
                QRibbonCaption caption = form.QRibbonCaption1;
                Point start = form.Location;
                Ui.Mouse(caption, Ui.WM_LBUTTONDOWN, new Point(100, 10));
                Ui.Mouse(caption, Ui.WM_MOUSEMOVE, new Point(150, 40));
                Ui.Mouse(caption, Ui.WM_LBUTTONUP, new Point(150, 40));
                moved = new Point(form.Left - start.X, form.Top - start.Y);
                // No pumping after the close: the program's own message loop must see its end.
                Point close = Ui.Centre(caption.GetButtonBounds(QRibbonCaption.CaptionButton.Close));
                Ui.Mouse(caption, Ui.WM_LBUTTONDOWN, close);
                Ui.Mouse(caption, Ui.WM_LBUTTONUP, close);
            };
            timer.Start();
            MyProject.Main(new string[0]);
            Assert.Equal(new Point(50, 30), moved);
            Assert.True(form.IsDisposed);
        }
    }
}
