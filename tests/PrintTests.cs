using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace RTE.Tests
{
    /// <summary>
    /// Prints through the default printer, a CUPS-PDF queue that writes each job to ~/PDF.
    /// </summary>
    public class PrintTests
    {
        private static readonly string PdfFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

        private static string[] Pdfs()
        {
            return Directory.Exists(PdfFolder) ? Directory.GetFiles(PdfFolder, "*.pdf") : new string[0];
        }

        /// <summary>
        /// The text of a PDF that is not in before and holds text, waiting up to seconds; null if none.
        /// A new file starts empty, so it is read again until it holds the text.
        /// </summary>
        private static string WaitForPdf(string[] before, string text, int seconds)
        {
            for (Stopwatch watch = Stopwatch.StartNew(); watch.Elapsed.TotalSeconds < seconds; Thread.Sleep(100))
            {
                foreach (string file in Pdfs().Except(before))
                {
                    ProcessStartInfo info = new ProcessStartInfo("pdftotext", "\"" + file + "\" -");
                    info.UseShellExecute = false;
                    info.RedirectStandardOutput = true;
                    info.RedirectStandardError = true;
                    using (Process process = Process.Start(info))
                    {
                        string found = process.StandardOutput.ReadToEnd();
                        process.WaitForExit();
                        if (found.Contains(text))
                        {
                            return found;
                        }
                    }
                }
            }
            return null;
        }

        [Fact]
        public void PrintOkPrintsTheEditorText_AndCancelPrintsNothing()
        {
            using (Form1 form = Form1Tests.Start())
            {
                form.RichTextBox1.Text = "Printed by RTE";
                Form1Tests.ClickTab(form, form.QRibbonPage3);
                string[] before = Pdfs();
                Ui.AnswerNextDialog(dialog => Form1Tests.PressButton(dialog, "OK"));
                Ui.Click(form.QRibbonItem15);
                Assert.NotNull(WaitForPdf(before, "Printed by RTE", 30));

                before = Pdfs();
                Ui.AnswerNextDialog(dialog => Form1Tests.PressButton(dialog, "Cancel"));
                Ui.Click(form.QRibbonItem15);
                Assert.Null(WaitForPdf(before, "", 3));
            }
        }

        [Fact]
        public void PrintGoesOnOverPagesAndLongLines_WithTheCopiesChosenInTheDialog()
        {
            using (Form1 form = Form1Tests.Start())
            {
                string[] lines = Enumerable.Range(1, 150).Select(i => "line " + i).ToArray();
                lines[0] = string.Join(" ", Enumerable.Repeat("word", 60)) + " longlineend";
                form.RichTextBox1.Text = string.Join("\n", lines);
                Form1Tests.ClickTab(form, form.QRibbonPage3);
                string[] before = Pdfs();
                Ui.AnswerNextDialog(dialog =>
                {
                    Ui.Find<System.Windows.Forms.NumericUpDown>(dialog, n => true).Value = 2;
                    Form1Tests.PressButton(dialog, "OK");
                });
                Ui.Click(form.QRibbonItem15);
                string printed = WaitForPdf(before, "line 150", 30);
                Assert.NotNull(printed);
                Assert.Equal(2, printed.Split(new[] { "line 150" }, StringSplitOptions.None).Length - 1);
                Assert.Contains("longlineend", printed);
                Assert.True(printed.Split('\f').Length > 4);
            }
        }
    }
}
