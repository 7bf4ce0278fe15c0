namespace RTE.My;

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;


/// <summary>
/// The application itself: its main form is Form1, and My.Settings is saved when it shuts down.
/// </summary>
[GeneratedCode("MyTemplate", "10.0.0.0")]
[EditorBrowsable(EditorBrowsableState.Never)]
internal class MyApplication : WindowsFormsApplicationBase
{
	[DebuggerStepThrough()]
	public MyApplication() : base(AuthenticationMode.Windows)
	{
		IsSingleInstance = false;
		EnableVisualStyles = true;
		SaveMySettingsOnExit = true;
		ShutdownStyle = ShutdownMode.AfterMainFormCloses;
	}

	[DebuggerStepThrough()]
	protected override void OnCreateMainForm()
	{
		MainForm = MyProject.Forms.Form1;
	}
}

[HideModuleName()]
[GeneratedCode("MyTemplate", "10.0.0.0")]
[Microsoft.VisualBasic.CompilerServices.StandardModule()]
internal sealed class MyProject
{
	private static readonly MyApplication m_MyApplication = new MyApplication();

	private static readonly MyForms m_MyForms = new MyForms();

	[STAThread()]
	[DebuggerHidden()]
	internal static void Main(string[] args)
	{
		System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
		MyProject.Application.Run(args);
	}

	internal static MyApplication Application
	{
		[DebuggerHidden()]
		get
		{
			return m_MyApplication;
		}
	}

	internal static MyForms Forms
	{
		[DebuggerHidden()]
		get
		{
			return m_MyForms;
		}
	}

	/// <summary>
	/// The default instance of each form: made on first use, and made again once it is disposed.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal sealed class MyForms
	{
		private Form1 m_Form1;
		private Form2 m_Form2;
		private AboutBox1 m_AboutBox1;

		[DebuggerHidden()]
		private static T Create__Instance__<T>(T Instance) where T : Form, new()
		{
			if (Instance == null || Instance.IsDisposed)
			{
				return new T();
			}
			return Instance;
		}

		public Form1 Form1
		{
			get { return m_Form1 = Create__Instance__(m_Form1); }
		}

		public Form2 Form2
		{
			get { return m_Form2 = Create__Instance__(m_Form2); }
		}

		public AboutBox1 AboutBox1
		{
			get { return m_AboutBox1 = Create__Instance__(m_AboutBox1); }
		}
	}
}
