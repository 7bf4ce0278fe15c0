namespace RTE;

using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// About box: RTE's product name, version, copyright, company and description, read from the
/// assembly's attributes, and an OK button that closes it.
/// </summary>
public class AboutBox1 : Form
{
	private Label LabelProductName;
	private Label LabelVersion;
	private Label LabelCopyright;
	private Label LabelCompanyName;
	private TextBox TextBoxDescription;
	private Button OKButton;

	public AboutBox1()
	{
		InitializeComponent();
		Assembly assembly = typeof(AboutBox1).Assembly;
		string product = Attribute<AssemblyProductAttribute>(assembly).Product;
		Text = "About " + product;
		LabelProductName.Text = product;
		LabelVersion.Text = "Version " + assembly.GetName().Version;
		LabelCopyright.Text = Attribute<AssemblyCopyrightAttribute>(assembly).Copyright;
		LabelCompanyName.Text = Attribute<AssemblyCompanyAttribute>(assembly).Company;
		TextBoxDescription.Text = Attribute<AssemblyDescriptionAttribute>(assembly).Description;
	}

	private static T Attribute<T>(Assembly assembly) where T : Attribute
	{
		return (T)System.Attribute.GetCustomAttribute(assembly, typeof(T));
	}

	private void InitializeComponent()
	{
		LabelProductName = new Label();
		LabelVersion = new Label();
		LabelCopyright = new Label();
		LabelCompanyName = new Label();
		TextBoxDescription = new TextBox();
		OKButton = new Button();
		SuspendLayout();
		LabelProductName.Bounds = new Rectangle(12, 12, 372, 20);
		LabelVersion.Bounds = new Rectangle(12, 36, 372, 20);
		LabelCopyright.Bounds = new Rectangle(12, 60, 372, 20);
		LabelCompanyName.Bounds = new Rectangle(12, 84, 372, 20);
		TextBoxDescription.Bounds = new Rectangle(12, 110, 372, 90);
		TextBoxDescription.Multiline = true;
		TextBoxDescription.ReadOnly = true;
		TextBoxDescription.TabStop = false;
		OKButton.Bounds = new Rectangle(309, 210, 75, 23);
		OKButton.Text = "&OK";
		OKButton.Click += new EventHandler(OKButton_Click);
		AcceptButton = OKButton;
		CancelButton = OKButton;
		ClientSize = new Size(396, 245);
		Controls.AddRange(new Control[] { LabelProductName, LabelVersion, LabelCopyright, LabelCompanyName, TextBoxDescription, OKButton });
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Name = "AboutBox1";
		ResumeLayout(false);
	}

	private void OKButton_Click(object sender, EventArgs e)
	{
		Close();
	}
}
