using System.Linq;
using System.Windows.Forms;
using Ralrinia.DevSuite.Components.Ribbon;
using RTE.My;
using Xunit;

namespace RTE.Tests
{
    public class HelpAndAboutTests
    {
        [Fact]
        public void AboutShowsTheAssemblysValues_AndOkClosesIt()
        {
            using (Form1 form = Form1Tests.Start())
            {
                Form1Tests.ClickTab(form, form.QRibbonPage4);
                Ui.Click(form.QRibbonItem1111);
                AboutBox1 about = Application.OpenForms.OfType<AboutBox1>().Single();
                string[] shown = about.Controls.Cast<Control>().Select(c => c.Text).ToArray();
                Assert.Contains("RichTextEditor", shown);
                Assert.Contains("Version " + typeof(Form1).Assembly.GetName().Version, shown);
                Assert.Contains("Copyright © RTE 2026", shown);
                Assert.Contains("A rich text editor with a ribbon.", shown);
                Form1Tests.PressButton(about, "&OK");
                Assert.True(about.IsDisposed);
            }
        }

        [Fact]
        public void HelpOpensForm2_EachLinkShowsItsFaq_AndItsCaptionClosesItAlone()
        {
            using (Form1 form = Form1Tests.Start())
            {
                Form1Tests.ClickTab(form, form.QRibbonPage4);
                Ui.Click(form.QRibbonItem19);
                Form2 help = MyProject.Forms.Form2;
                Assert.True(help.Visible);
                LinkLabel[] links = { help.LinkLabel1, help.LinkLabel2, help.LinkLabel3, help.LinkLabel4 };
                string[] faqs = links.Select(link =>
                {
                    Ui.Click(link, new System.Drawing.Point(5, link.Height / 2));
                    return help.RichTextBox1.Text;
                }).ToArray();
                Assert.Equal(4, faqs.Distinct().Count());
                Assert.Contains("Installation error", faqs[0]);
                Assert.Contains("start up errors", faqs[1]);
                Assert.Contains("printing errors", faqs[2]);
                Assert.Contains("editting errors", faqs[3]);

                QRibbonCaption caption = help.QRibbonCaption1;
                Ui.Click(caption, Ui.Centre(caption.GetButtonBounds(QRibbonCaption.CaptionButton.Close)));
                Assert.True(help.IsDisposed);
                Assert.True(form.Visible && !form.IsDisposed);
                Ui.Click(form.QRibbonItem19);
                Assert.NotSame(help, MyProject.Forms.Form2);
                Assert.True(MyProject.Forms.Form2.Visible);
                MyProject.Forms.Form2.Close();
            }
        }
    }
}
