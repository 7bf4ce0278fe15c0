/*
 * Shows a modal licensing dialog for a component type, driven by a QLicenseContextValidationResult
 * from the provider. The public ShowForm suppresses repeat displays within a tick-count window and
 * skips results that need no action. The private overload then fills in the type and instance text
 * and the header markup. When the trial exception carries a positive countdown, OK stays disabled
 * while a one-second timer counts down, and closing is refused until OK is enabled. Content links
 * list the assembly's licensed classes in a temp text file, swap in another display part, or start
 * the link target.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Ralrinia.DevSuite.Components;

namespace Ralrinia.DevSuite.Components.Licensor
{
	internal class QDeveloperLicenseForm : System.Windows.Forms.Form
	 {

		/// <summary>
		/// Shows nothing while the previous watch is unexpired, or when a non-null result needs no
		/// action; a null result always counts as needing the dialog.
		/// </summary>
		public static void ShowForm(Type licensedType, object instance, QLicenseContextValidationResult contextValidationResult)
		{
			if ((QDeveloperLicenseForm.activeInstanceWatch == null) || QDeveloperLicenseForm.activeInstanceWatch.IsExpired)
			{
				if ((contextValidationResult == null) || contextValidationResult.IsPreActionNeeded)
				{
					QDeveloperLicenseForm.ShowForm(licensedType, instance, true, contextValidationResult);
				}
			}
		}
		/// <summary>
		/// Building the child controls inside Disable/Enable means any license check that reaches
		/// the provider during construction takes the dev-mode branch; the finally block clears the
		/// token even if initialization throws.
		/// </summary>
		private QDeveloperLicenseForm()
		{
			try
			{
				QDevSuiteLicenseProvider.Disable(new QDevSuiteProductDevMode());
				InitializeComponent();
			}
			finally
			{
				QDevSuiteLicenseProvider.Enable();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the panels, labels, buttons and the 1000 ms countdown timer; OK
		/// starts disabled until ShowForm decides otherwise.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ResourceManager resources = new ResourceManager(typeof(QDeveloperLicenseForm));
			this.llWwwRalriniaNl = new LinkLabel();
			this.countDownTimer = new System.Windows.Forms.Timer(this.components);
			this.qpnFooter = new QPanel();
			this.btShowLicx = new Button();
			this.qmlType = new QMarkupLabel();
			this.qmlTypeLabels = new QMarkupLabel();
			this.btOk = new Button();
			this.qpnContent = new QPanel();
			this.qmlContent = new QMarkupLabel();
			this.qpnFooter.SuspendLayout();
			this.qpnContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// llWwwRalriniaNl
			// 
			this.llWwwRalriniaNl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.llWwwRalriniaNl.BackColor = Color.Transparent;
			this.llWwwRalriniaNl.ImeMode = ImeMode.NoControl;
			this.llWwwRalriniaNl.LinkArea = new LinkArea(0, 20);
			this.llWwwRalriniaNl.LinkColor = Color.Navy;
			this.llWwwRalriniaNl.Location = new Point(453, 3);
			this.llWwwRalriniaNl.Name = "llWwwRalriniaNl";
			this.llWwwRalriniaNl.Size = new Size(120, 16);
			this.llWwwRalriniaNl.TabIndex = 15;
			this.llWwwRalriniaNl.TabStop = true;
			this.llWwwRalriniaNl.Text = "www.qiosdevsuite.com";
			this.llWwwRalriniaNl.TextAlign = ContentAlignment.MiddleRight;
			this.llWwwRalriniaNl.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llWwwRalriniaNl_LinkClicked);
			// 
			// countDownTimer
			// 
			this.countDownTimer.Interval = 1000;
			this.countDownTimer.Tick += new EventHandler(this.countDownTimer_Tick);
			// 
			// qpnFooter
			// 
			this.qpnFooter.Appearance.GradientAngle = 45;
			this.qpnFooter.Appearance.GradientBlendFactor = 50;
			this.qpnFooter.Appearance.ShowBorderBottom = false;
			this.qpnFooter.Appearance.ShowBorderLeft = false;
			this.qpnFooter.Appearance.ShowBorderRight = false;
			this.qpnFooter.ColorScheme.PanelBackground1.SetColor("Default", Color.White, false);
			this.qpnFooter.ColorScheme.PanelBackground1.SetColor("LunaBlue", Color.White, false);
			this.qpnFooter.ColorScheme.PanelBackground1.SetColor("LunaOlive", Color.White, false);
			this.qpnFooter.ColorScheme.PanelBackground1.SetColor("LunaSilver", Color.White, false);
			this.qpnFooter.ColorScheme.PanelBackground2.SetColor("Default", Color.FromArgb(192, 192, 255), false);
			this.qpnFooter.ColorScheme.PanelBackground2.SetColor("LunaBlue", Color.FromArgb(0, 0, 64), false);
			this.qpnFooter.Controls.Add(this.btShowLicx);
			this.qpnFooter.Controls.Add(this.qmlType);
			this.qpnFooter.Controls.Add(this.qmlTypeLabels);
			this.qpnFooter.Controls.Add(this.btOk);
			this.qpnFooter.Dock = DockStyle.Bottom;
			this.qpnFooter.Location = new Point(0, 88);
			this.qpnFooter.MinimumClientSize = new Size(20, 20);
			this.qpnFooter.Name = "qpnFooter";
			this.qpnFooter.Size = new Size(578, 32);
			this.qpnFooter.TabIndex = 18;
			this.qpnFooter.Text = "qpnFooter";
			// 
			// btShowLicx
			// 
			this.btShowLicx.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btShowLicx.BackColor = Color.WhiteSmoke;
			this.btShowLicx.FlatStyle = FlatStyle.Flat;
			this.btShowLicx.Font = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
			this.btShowLicx.ImeMode = ImeMode.NoControl;
			this.btShowLicx.Location = new Point(392, 4);
			this.btShowLicx.Name = "btShowLicx";
			this.btShowLicx.Size = new Size(88, 23);
			this.btShowLicx.TabIndex = 24;
			this.btShowLicx.Text = "Show LICX";
			this.btShowLicx.Click += new EventHandler(this.btShowLicx_Click);
			// 
			// qmlType
			// 
			this.qmlType.Configuration.AdjustHeightToTextSize = false;
			this.qmlType.Configuration.AdjustWidthToTextSize = true;
			this.qmlType.Configuration.MarkupPadding = new QPadding(0, 2, 0, 4);
			this.qmlType.Dock = DockStyle.Left;
			this.qmlType.Location = new Point(54, 0);
			this.qmlType.MarkupText = "qmlType";
			this.qmlType.Name = "qmlType";
			this.qmlType.Size = new Size(44, 31);
			this.qmlType.TabIndex = 23;
			// 
			// qmlTypeLabels
			// 
			this.qmlTypeLabels.Configuration.AdjustHeightToTextSize = false;
			this.qmlTypeLabels.Configuration.AdjustWidthToTextSize = true;
			this.qmlTypeLabels.Configuration.MarkupPadding = new QPadding(4, 2, 0, 4);
			this.qmlTypeLabels.Configuration.TextAlign = ContentAlignment.TopRight;
			this.qmlTypeLabels.Dock = DockStyle.Left;
			this.qmlTypeLabels.Location = new Point(0, 0);
			this.qmlTypeLabels.MarkupText = "Type:<br />Instance:<br />";
			this.qmlTypeLabels.Name = "qmlTypeLabels";
			this.qmlTypeLabels.Size = new Size(54, 31);
			this.qmlTypeLabels.TabIndex = 22;
			// 
			// btOk
			// 
			this.btOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btOk.BackColor = Color.WhiteSmoke;
			this.btOk.Enabled = false;
			this.btOk.FlatStyle = FlatStyle.Flat;
			this.btOk.Font = new Font("Tahoma", 11f, FontStyle.Bold, GraphicsUnit.World);
			this.btOk.ImeMode = ImeMode.NoControl;
			this.btOk.Location = new Point(488, 4);
			this.btOk.Name = "btOk";
			this.btOk.Size = new Size(80, 23);
			this.btOk.TabIndex = 18;
			this.btOk.Text = "OK";
			this.btOk.Click += new EventHandler(this.btOk_Click);
			// 
			// qpnContent
			// 
			this.qpnContent.Appearance.GradientAngle = 45;
			this.qpnContent.Appearance.GradientBlendFactor = 20;
			this.qpnContent.Appearance.ShowBorders = false;
			this.qpnContent.BackgroundImage = (Image)resources.GetObject("qpnContent.BackgroundImage");
			this.qpnContent.BackgroundImageAlign = QImageAlign.TopLeft;
			this.qpnContent.BackgroundImageOffset = new Point(10, 10);
			this.qpnContent.ColorScheme.PanelBackground1.SetColor("LunaBlue", SystemColors.ControlLightLight, false);
			this.qpnContent.ColorScheme.PanelBackground1.SetColor("LunaOlive", SystemColors.ControlLightLight, false);
			this.qpnContent.ColorScheme.PanelBackground1.SetColor("LunaSilver", SystemColors.ControlLightLight, false);
			this.qpnContent.ColorScheme.PanelBackground2.SetColor("LunaBlue", Color.FromArgb(0, 0, 64), false);
			this.qpnContent.ColorScheme.PanelBackground2.SetColor("LunaOlive", Color.FromArgb(0, 0, 64), false);
			this.qpnContent.ColorScheme.PanelBackground2.SetColor("LunaSilver", Color.FromArgb(0, 0, 64), false);
			this.qpnContent.Controls.Add(this.llWwwRalriniaNl);
			this.qpnContent.Controls.Add(this.qmlContent);
			this.qpnContent.Dock = DockStyle.Fill;
			this.qpnContent.DockPadding.All = 5;
			this.qpnContent.Location = new Point(0, 0);
			this.qpnContent.Name = "qpnContent";
			this.qpnContent.Size = new Size(578, 88);
			this.qpnContent.TabIndex = 19;
			this.qpnContent.Text = "qpnContent";
			// 
			// qmlContent
			// 
			this.qmlContent.Configuration.MarkupPadding = new QPadding(10, 60, 10, 10);
			this.qmlContent.Dock = DockStyle.Top;
			this.qmlContent.Location = new Point(5, 5);
			this.qmlContent.MarkupText = "qmlContent";
			this.qmlContent.Name = "qmlContent";
			this.qmlContent.Size = new Size(568, 83);
			this.qmlContent.TabIndex = 0;
			this.qmlContent.ElementLinkClick += new QMarkupTextElementEventHandler(this.qmlContent_ElementLinkClick);
			// 
			// QDeveloperLicenseForm
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(578, 120);
			this.Controls.Add(this.qpnContent);
			this.Controls.Add(this.qpnFooter);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QDeveloperLicenseForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Ralrinia.DevSuite.Components Licensing";
			this.TopMost = true;
			this.qpnFooter.ResumeLayout(false);
			this.qpnContent.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		#region Static Methods

		private static void ShowForm(Type licensedType, object instance, bool initializeCountDown, QLicenseContextValidationResult contextValidationResult)
		{
			QDevSuiteTrialLicenseExpiredException trialInformationRecord;
			if (contextValidationResult != null)
			{
				trialInformationRecord = contextValidationResult.LicenseException;
			}
			else
			{
				trialInformationRecord = null;
			}
			// The watch starts before the dialog opens, so further ShowForm calls are suppressed
			// from this point on.
			QDeveloperLicenseForm.activeInstanceWatch = new TwoMinutesWatch(Environment.TickCount);

			QDeveloperLicenseForm form = new QDeveloperLicenseForm();
            form.qmlType.MarkupText = string.Format("{0}<br/>{1}", licensedType, instance == null ? null : instance.GetType());
			form.licenseException = trialInformationRecord;
			form.licenseValidationResult = contextValidationResult;
			QDevSuiteLicenseDisplayableInformation displayableInformation = QDevSuiteLicenseDisplayableInformation.GetDisplayableInformation(QDevSuiteLicenseDisplayPart.Header, contextValidationResult);
			form.Text = displayableInformation.HtmlText;
			form.qmlContent.MarkupText = displayableInformation.MarkupText;
			int countDownSeconds;
			if (trialInformationRecord != null)
			{
				countDownSeconds = trialInformationRecord.CountDownSeconds;
			}
			else
			{
				countDownSeconds = 0;
			}
			
			// Trace: a design-time countdown of 5 shows OK with 5, and the timer then counts down;
			// a NoCountDownSeconds exception or a null one enables OK immediately.
			if (initializeCountDown && (countDownSeconds > 0))
			{
				form.SetCountDownSeconds(countDownSeconds);
				form.btOk.Text = QDevSuiteRunTime.GetResourceString("QLicenseHandler_OkButtonTimer", form.GetCountDownSeconds().ToString(System.Globalization.CultureInfo.InvariantCulture));
				form.btOk.Enabled = false;
				form.countDownTimer.Enabled = true;
			}
			else
			{
				form.btOk.Text = QDevSuiteRunTime.GetResourceString("QLicenseHandler_OkButton");
				form.countDownTimer.Enabled = false;
				form.btOk.Enabled = true;
			}

			form.AdjustProportions();
			form.ShowDialog();
		}

		/// <summary>
		/// Collects the assembly-qualified names of public, concrete classes in this assembly that
		/// carry LicenseProviderAttribute, one per CRLF-terminated line.
		/// </summary>
		private static string GetLicxContents()
		{
			StringBuilder sb = new StringBuilder();
			Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			Type[] types = assembly.GetTypes();

			for (int i = 0; i < types.Length; i++)
			{
				if (types[i].IsClass && types[i].IsPublic && !types[i].IsAbstract && types[i].GetCustomAttributes(typeof(LicenseProviderAttribute), true).Length > 0)
				{
					sb.Append(types[i].AssemblyQualifiedName + "\r\n");
				}
			}
			return sb.ToString();
		}

		#endregion

		#region Methods

		private void ShowLicxText()
		{
			// Only one viewer process is tracked; while it runs, a second request brings its
			// window forward instead of writing a new file.
			if ((this.licxProcess == null) || this.licxProcess.HasExited)
			{

				string licxContents = QDeveloperLicenseForm.GetLicxContents();
				string tempFile = System.IO.Path.GetTempFileName() + ".txt";
				System.IO.StreamWriter file = null;
				try
				{
					file = new System.IO.StreamWriter(tempFile, false);
					file.Write(licxContents);
				}
				catch (Exception ex)
				{
					// On a write failure the user sees the path and message, and no viewer is
					// started.
					MessageBox.Show(this, "Cannot save LICX to temporary file:\r\n" + tempFile + "\r\n\r\n" + ex.Message);
					return;
				}
				finally
				{
					if (file != null)
					{
						file.Close();
					}
				}
				licxProcess = System.Diagnostics.Process.Start("notepad", tempFile);
			}
			else
			{
				NativeMethods.SetForegroundWindow(licxProcess.MainWindowHandle);
			}
		}

		private void AdjustProportions()
		{
			// Height is the content label plus the content panel's top and bottom padding plus the
			// footer; with the designer values that is 83 + 5 + 5 + 32 = 125.
			this.ClientSize = new Size(this.ClientSize.Width, this.qmlContent.Height + this.qpnContent.DockPadding.Top + this.qpnContent.DockPadding.Bottom + this.qpnFooter.Height);
		}

		internal int GetCountDownSeconds()
		{
			return this.countDownSeconds;
		}

		internal void SetCountDownSeconds(int timeOut)
		{
			this.countDownSeconds = timeOut;
		}

		#endregion

		#region Overides

		protected override void OnClosing(CancelEventArgs e)
		{
			// Blocks every close, including the title-bar close button, while OK is still disabled
			// by the countdown.
			e.Cancel = !this.btOk.Enabled;
			base.OnClosing(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			QDevSuiteTrialLicenseExpiredException trialException = this.licenseException as QDevSuiteTrialLicenseExpiredException;
			if (trialException != null)
			{
				// A fatal trial exception ends the whole application after the dialog closes.
				if (trialException.Fatal)
				{
					System.Windows.Forms.Application.Exit();
				}
			}
		}
		#endregion

		#region Events

		private void btOk_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void countDownTimer_Tick(object sender, EventArgs e)
		{
			// Trace from 5: the ticks show 4, 3, 2 and 1, and the fifth tick reaches 0, restores
			// the plain caption, enables OK and stops the timer.
			--this.countDownSeconds;
			if (this.countDownSeconds <= 0)
			{
				this.btOk.Text = QDevSuiteRunTime.GetResourceString("QLicenseHandler_OkButton");
				this.btOk.Enabled = true;
				this.countDownTimer.Enabled = false;
			}
			else
			{
				this.btOk.Text = QDevSuiteRunTime.GetResourceString("QLicenseHandler_OkButtonTimer", this.countDownSeconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		private void llWwwRalriniaNl_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(QDevSuiteRunTime.GetResourceString("QDevSuiteUrl"));
		}

		private void qmlContent_ElementLinkClick(object sender, QMarkupTextElementEventArgs e)
		{
			if (e.HRef == "showlicx")
			{
				this.ShowLicxText();
				return;
			}
			// A link such as "INTLINK:Header" takes the text after the first colon as a display
			// part name, parsed case-insensitively, and replaces the content markup with it.
			if (e.HRef.StartsWith("INTLINK"))
			{
				string tempValue = e.HRef.Split(':')[1];
				QDevSuiteLicenseDisplayPart licenseDisplay = (QDevSuiteLicenseDisplayPart)Enum.Parse(typeof(QDevSuiteLicenseDisplayPart), tempValue, true);
				QDevSuiteLicenseDisplayableInformation displayableInformation = QDevSuiteLicenseDisplayableInformation.GetDisplayableInformation(licenseDisplay, this.licenseValidationResult);
				this.qmlContent.MarkupText = displayableInformation.MarkupText;
				this.AdjustProportions();
				return;
			}
			// Any other href is passed to Process.Start as given.
			System.Diagnostics.Process.Start(e.HRef);
		}

		
		private void btShowLicx_Click(object sender, EventArgs e)
		{
			this.ShowLicxText();    
		}
		#endregion

		#region Fields		

		/// <summary>
		/// Shared by every dialog; replaced each time a form is shown, and consulted by the public
		/// ShowForm.
		/// </summary>
		private static TwoMinutesWatch activeInstanceWatch = null;
		private LicenseException licenseException = null;
		private QLicenseContextValidationResult licenseValidationResult = null;
		private Process licxProcess = null;

		private System.ComponentModel.IContainer components;
		private int countDownSeconds = 0;

		private LinkLabel llWwwRalriniaNl;
		private Button btOk;
		private QMarkupLabel qmlContent;

		private System.Windows.Forms.Timer countDownTimer;
		private QPanel qpnFooter;
		private QPanel qpnContent;
		private QMarkupLabel qmlType;
		private Button btShowLicx;
		private QMarkupLabel qmlTypeLabels;
		#endregion

	}


    /// <summary>
    /// Time window measured with Environment.TickCount; wideness is 300000 ms.
    /// </summary>
    internal sealed class TwoMinutesWatch
	{

		internal TwoMinutesWatch(long tickCount)
		{
			this.wideness = 300000;
			this.tickCount = tickCount;
		}

		private long tickCount;
		private int wideness;

		internal bool IsExpired
		{

			get
			{
				// Expired once the current tick count passes start + 300000, or when it is below
				// the start, which happens when the tick counter wraps around.
				if (Environment.TickCount > (this.tickCount + this.wideness))
				{
					return true;
				}
				else if (Environment.TickCount < this.tickCount)
				{
					return true;
				}
				return false;
			}

		}

	}

	/// <summary>
	/// Token that keeps the provider's dev-mode branch active until it is disposed, either
	/// explicitly through Enable or by its finalizer once it is collected.
	/// </summary>
	internal sealed class QDevSuiteProductDevMode : IDisposable
	{

		internal QDevSuiteProductDevMode()
		{
		}

		internal bool IsDisposed
		{
			get
			{
				return this.disposed;
			}
		}

		public void Dispose()
		{
			this.disposed = true;
			GC.SuppressFinalize(this);
		}

		~QDevSuiteProductDevMode()
		{
			this.Dispose();
		}

		private bool disposed;
	}

}
