/*
 * A borderless rich-text editor window in which a ribbon of pages and items, plus Undo and Redo
 * buttons, drives a single RichTextBox. The commands cover the clipboard, font, background colour,
 * plain-text save and open, printing, and opening other forms. InitializeComponent builds the
 * controls and assigns each one through its internal property. The setters of properties that need
 * events detach the handler from the old instance and attach it to the new one, and that is how
 * the ribbon commands reach their handler methods. Printing goes through PrintDialog1, which is
 * bound to PrintDocument1; its PrintPage handler is called once per page and carries its position
 * between calls in the printedCharacters field. The font and background commands appear on both
 * the Home and Format pages, and the background ones share the one ColorDialog1.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Ralrinia.DevSuite.Components;
using Ralrinia.DevSuite.Components.Ribbon;

namespace RTE
{
    /// <summary>
    /// The window has no border and is titled by a 28-pixel QRibbonCaption at the top. QPanel1
    /// fills the rest of the window and holds the 114-pixel ribbon docked at the top, with the
    /// RichTextBox filling the space left below it.
    /// </summary>
    [DesignerGenerated()]
    public class Form1 : Form
    {
        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes base.Dispose run even if disposing the container throws, so
            // the form's controls and window handle are still released.
            try
            {
                // components holds only what was constructed with it here,
                // QGlobalColorSchemeManager1 and Timer1, while the controls are children of the
                // form and go through base.Dispose. It is null if InitializeComponent never ran.
                // When disposing is false, as from a finalizer, managed objects are left alone.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [DebuggerNonUserCode()]
        public Form1()
        {
            // Load fires only when the form is first shown, after the constructor has finished, so
            // hooking it before InitializeComponent still lets Form1_Load find Timer1 created.
            Load += new EventHandler(Form1_Load);
            // InitializeComponent assigns every control through its property rather than its
            // field, so the event-wiring setters below run for each control that has one.
            InitializeComponent();
        }

        // Required by the Windows Form Designer

        private IContainer components;

        /// <summary>
        /// Each underscore field backs the internal virtual property of the same name without the
        /// underscore, and the rest of the class reads and writes the controls only through those
        /// properties.
        /// </summary>
        private QRibbonCaption _QRibbonCaption1;
        private QPanel _QPanel1;
        private QRibbon _QRibbon1;
        /// <summary>
        /// Created with components, so it is disposed along with that container in Dispose.
        /// </summary>
        private QGlobalColorSchemeManager _QGlobalColorSchemeManager1;
        private QCompositeItemControl _QCompositeItemControl1;
        private QCompositeImage _QCompositeImage1;
        private QRibbonPage _QRibbonPage1;
        private QRibbonPage _QRibbonPage2;
        private QStatusBar _QStatusBar1;
        private QRibbonPage _QRibbonPage3;
        /// <summary>
        /// The one document. Every clipboard, undo, font, colour, save, open and print command
        /// reads or changes this control.
        /// </summary>
        private RichTextBox _RichTextBox1;
        private QRibbonPanel _QRibbonPanel1;
        private QRibbonPanel _QRibbonPanel2;
        private QCompositeImage _QCompositeImage2;
        private QCompositeImage _QCompositeImage3;
        private QCompositeImage _QCompositeImage5;
        private QRibbonItem _QRibbonItem1;
        private QCompositeImage _QCompositeImage4;
        private QRibbonItem _QRibbonItem2;
        private QRibbonItem _QRibbonItem3;
        private QRibbonSeparator _QRibbonSeparator1;
        private QRibbonPanel _QRibbonPanel3;
        private QRibbonItem _QRibbonItem4;
        private QRibbonItem _QRibbonItem5;
        private QRibbonItem _QRibbonItem6;
        private QRibbonPanel _QRibbonPanel4;
        private QRibbonItem _QRibbonItem7;
        /// <summary>
        /// QButton1 and QButton2 sit inside QMainMenu2 on the ribbon and run Undo and Redo on the
        /// RichTextBox.
        /// </summary>
        private QButton _QButton1;
        private QButton _QButton2;
        private QRibbonPanel _QRibbonPanel5;
        /// <summary>
        /// Shared by both Background items, so the colour picked from one page is the starting
        /// colour on the other.
        /// </summary>
        private ColorDialog _ColorDialog1;
        private QRibbonItem _QRibbonItem8;
        private QRibbonItem _QRibbonItem9;
        private Label _Label1;
        private QRibbonItem _QRibbonItem10;
        private QRibbonItem _QRibbonItem11;
        /// <summary>
        /// Created with components and enabled in InitializeComponent, then started again in
        /// Form1_Load.
        /// </summary>
        private Timer _Timer1;
        private QRibbonPanel _QRibbonPanel7;
        private QRibbonItem _QRibbonItem13;
        private QRibbonPanel _QRibbonPanel6;
        private QRibbonItem _QRibbonItem12;
        private QRibbonPanel _QRibbonPanel8;
        private QRibbonItem _QRibbonItem14;
        private QRibbonPanel _QRibbonPanel9;
        private QRibbonItem _QRibbonItem15;
        /// <summary>
        /// PrintDialog1.Document points at this object, so the printer chosen in the dialog is the
        /// one it prints to, and its PrintPage event renders each page.
        /// </summary>
        private System.Drawing.Printing.PrintDocument _PrintDocument1;
        /// <summary>
        /// UseEXDialog is set in InitializeComponent, which shows the newer style of Windows print
        /// dialog.
        /// </summary>
        private PrintDialog _PrintDialog1;
        private QRibbonPage _QRibbonPage4;
        private QMainMenu _QMainMenu2;
        private QRibbonPanel _QRibbonPanel10;
        private QRibbonItem _QRibbonItem17;
        private PageSetupDialog _PageSetupDialog1;
        private QRibbonItem _QRibbonItem18;
        /// <summary>
        /// The About item on the About and Help page; it opens AboutBox1.
        /// </summary>
        private QRibbonItem _QRibbonItem1111;
        private QRibbonItem _QRibbonItem16;
        /// <summary>
        /// The Help item in the same About panel; it opens Form2.
        /// </summary>
        private QRibbonItem _QRibbonItem19;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            QRibbonCaption1 = new QRibbonCaption();
            QRibbonSeparator1 = new QRibbonSeparator();
            QPanel1 = new QPanel();
            Label1 = new Label();
            RichTextBox1 = new RichTextBox();
            QStatusBar1 = new QStatusBar();
            QRibbon1 = new QRibbon();
            QRibbonPage1 = new QRibbonPage();
            QRibbonPanel2 = new QRibbonPanel();
            QCompositeImage5 = new QCompositeImage();
            QRibbonItem1 = new QRibbonItem();
            QRibbonItem2 = new QRibbonItem();
            QRibbonItem3 = new QRibbonItem();
            QCompositeImage2 = new QCompositeImage();
            QCompositeImage3 = new QCompositeImage();
            QCompositeImage4 = new QCompositeImage();
            QRibbonPanel3 = new QRibbonPanel();
            QRibbonItem4 = new QRibbonItem();
            QRibbonItem6 = new QRibbonItem();
            QRibbonPanel4 = new QRibbonPanel();
            QRibbonItem7 = new QRibbonItem();
            QRibbonPanel5 = new QRibbonPanel();
            QRibbonItem9 = new QRibbonItem();
            QMainMenu2 = new QMainMenu();
            QButton2 = new QButton();
            QButton1 = new QButton();
            QRibbonPage2 = new QRibbonPage();
            QRibbonPanel7 = new QRibbonPanel();
            QRibbonItem13 = new QRibbonItem();
            QRibbonPanel8 = new QRibbonPanel();
            QRibbonItem14 = new QRibbonItem();
            QRibbonPage3 = new QRibbonPage();
            QRibbonPanel9 = new QRibbonPanel();
            QRibbonItem15 = new QRibbonItem();
            QRibbonPage4 = new QRibbonPage();
            QRibbonPanel10 = new QRibbonPanel();
            QRibbonItem1111 = new QRibbonItem();
            QGlobalColorSchemeManager1 = new QGlobalColorSchemeManager(components);
            QCompositeImage1 = new QCompositeImage();
            QCompositeItemControl1 = new QCompositeItemControl();
            QRibbonPanel1 = new QRibbonPanel();
            QRibbonItem5 = new QRibbonItem();
            ColorDialog1 = new ColorDialog();
            QRibbonItem8 = new QRibbonItem();
            QRibbonItem10 = new QRibbonItem();
            QRibbonItem11 = new QRibbonItem();
            Timer1 = new Timer(components);
            QRibbonPanel6 = new QRibbonPanel();
            QRibbonItem12 = new QRibbonItem();
            PrintDocument1 = new System.Drawing.Printing.PrintDocument();
            PrintDialog1 = new PrintDialog();
            QRibbonItem17 = new QRibbonItem();
            PageSetupDialog1 = new PageSetupDialog();
            QRibbonItem18 = new QRibbonItem();
            QRibbonItem16 = new QRibbonItem();
            QRibbonItem19 = new QRibbonItem();
            ((ISupportInitialize)QRibbonCaption1).BeginInit();
            QPanel1.SuspendLayout();
            ((ISupportInitialize)QRibbon1).BeginInit();
            QRibbon1.SuspendLayout();
            ((ISupportInitialize)QRibbonPage1).BeginInit();
            ((ISupportInitialize)QMainMenu2).BeginInit();
            QMainMenu2.SuspendLayout();
            ((ISupportInitialize)QRibbonPage2).BeginInit();
            ((ISupportInitialize)QRibbonPage3).BeginInit();
            ((ISupportInitialize)QRibbonPage4).BeginInit();
            SuspendLayout();
            //
            // QRibbonCaption1
            //
            QRibbonCaption1.Items.Add(QRibbonSeparator1);
            QRibbonCaption1.Location = new Point(0, 0);
            QRibbonCaption1.Name = "QRibbonCaption1";
            QRibbonCaption1.Size = new Size(762, 28);
            QRibbonCaption1.TabIndex = 1;
            QRibbonCaption1.Text = "RichTextEditor";
            //
            // QPanel1
            //
            QPanel1.ColorScheme.PanelBackground1.SetColor("VistaBlack", Color.DodgerBlue, false);
            QPanel1.Controls.Add(Label1);
            QPanel1.Controls.Add(RichTextBox1);
            QPanel1.Controls.Add(QStatusBar1);
            QPanel1.Controls.Add(QRibbon1);
            QPanel1.Dock = DockStyle.Fill;
            QPanel1.Location = new Point(0, 28);
            QPanel1.Name = "QPanel1";
            QPanel1.Size = new Size(762, 487);
            QPanel1.TabIndex = 2;
            QPanel1.Text = "QPanel1";
            //
            // Label1
            //
            Label1.AutoSize = true;
            Label1.Location = new Point(712, 470);
            Label1.Name = "Label1";
            Label1.Size = new Size(13, 15);
            Label1.TabIndex = 3;
            Label1.Text = "0";
            Label1.Visible = false;
            //
            // RichTextBox1
            //
            RichTextBox1.Dock = DockStyle.Fill;
            RichTextBox1.Location = new Point(0, 114);
            RichTextBox1.Name = "RichTextBox1";
            RichTextBox1.Size = new Size(760, 356);
            RichTextBox1.TabIndex = 2;
            RichTextBox1.Text = "";
            //
            // QStatusBar1
            //
            QStatusBar1.Location = new Point(0, 470);
            QStatusBar1.Name = "QStatusBar1";
            QStatusBar1.Size = new Size(760, 15);
            QStatusBar1.TabIndex = 1;
            QStatusBar1.Text = "QStatusBar1";
            QStatusBar1.TextVerticalMargin = 0;
            //
            // QRibbon1
            //
            QRibbon1.ActiveTabPage = QRibbonPage1;
            QRibbon1.Appearance.BackgroundStyle = QColorStyle.Metallic;
            QRibbon1.Controls.Add(QMainMenu2);
            QRibbon1.Controls.Add(QRibbonPage1);
            QRibbon1.Controls.Add(QRibbonPage2);
            QRibbon1.Controls.Add(QRibbonPage3);
            QRibbon1.Controls.Add(QRibbonPage4);
            QRibbon1.Cursor = Cursors.Default;
            QRibbon1.Dock = DockStyle.Top;
            QRibbon1.Location = new Point(0, 0);
            QRibbon1.Name = "QRibbon1";
            QRibbon1.PersistGuid = new Guid("ad14bf5d-f270-487f-9cf4-3bdfc6ea9722");
            QRibbon1.Size = new Size(760, 114);
            QRibbon1.TabIndex = 0;
            QRibbon1.TabPageCloseBehavior = QTabPageCloseBehavior.Dispose;
            QRibbon1.Text = "Format";
            //
            // QRibbonPage1
            //
            QRibbonPage1.ButtonOrder = 0;
            QRibbonPage1.Items.Add(QRibbonPanel2);
            QRibbonPage1.Items.Add(QCompositeImage2);
            QRibbonPage1.Items.Add(QCompositeImage3);
            QRibbonPage1.Items.Add(QCompositeImage4);
            QRibbonPage1.Items.Add(QRibbonPanel3);
            QRibbonPage1.Items.Add(QRibbonPanel4);
            QRibbonPage1.Items.Add(QRibbonPanel5);
            QRibbonPage1.Location = new Point(2, 31);
            QRibbonPage1.Name = "QRibbonPage1";
            QRibbonPage1.PersistGuid = new Guid("9afaeff7-29bf-4bde-9a3f-70db6c16d1de");
            QRibbonPage1.Size = new Size(754, 79);
            QRibbonPage1.Text = "Home";
            //
            // QRibbonPanel2
            //
            QRibbonPanel2.Icon = (Icon)resources.GetObject("QRibbonPanel2.Icon");
            QRibbonPanel2.Items.Add(QCompositeImage5);
            QRibbonPanel2.Items.Add(QRibbonItem1);
            QRibbonPanel2.Items.Add(QRibbonItem2);
            QRibbonPanel2.Items.Add(QRibbonItem3);
            QRibbonPanel2.Title = "ClipBoard";
            //
            // QRibbonItem1
            //
            QRibbonItem1.Icon = (Icon)resources.GetObject("QRibbonItem1.Icon");
            QRibbonItem1.Title = "Paste";
            //
            // QRibbonItem2
            //
            QRibbonItem2.Icon = (Icon)resources.GetObject("QRibbonItem2.Icon");
            QRibbonItem2.Title = "Copy";
            //
            // QRibbonItem3
            //
            QRibbonItem3.Icon = (Icon)resources.GetObject("QRibbonItem3.Icon");
            QRibbonItem3.Title = "Cut";
            //
            // QRibbonPanel3
            //
            QRibbonPanel3.Items.Add(QRibbonItem4);
            QRibbonPanel3.Items.Add(QRibbonItem6);
            QRibbonPanel3.Title = "Saving Options";
            //
            // QRibbonItem4
            //
            QRibbonItem4.Icon = (Icon)resources.GetObject("QRibbonItem4.Icon");
            QRibbonItem4.Title = "Save";
            //
            // QRibbonItem6
            //
            QRibbonItem6.Icon = (Icon)resources.GetObject("QRibbonItem6.Icon");
            QRibbonItem6.Title = "Open";
            //
            // QRibbonPanel4
            //
            QRibbonPanel4.Items.Add(QRibbonItem7);
            QRibbonPanel4.Title = "Font";
            //
            // QRibbonItem7
            //
            QRibbonItem7.Title = "Specify Font";
            //
            // QRibbonPanel5
            //
            QRibbonPanel5.Items.Add(QRibbonItem9);
            QRibbonPanel5.Title = "Background";
            //
            // QRibbonItem9
            //
            QRibbonItem9.Title = "Background";
            //
            // QMainMenu2
            //
            QMainMenu2.Controls.Add(QButton2);
            QMainMenu2.Controls.Add(QButton1);
            QMainMenu2.Dock = DockStyle.None;
            QMainMenu2.Location = new Point(384, 5);
            QMainMenu2.Name = "QMainMenu2";
            QMainMenu2.PersistGuid = new Guid("6effbc32-f8f4-450b-8be5-7cdab0a7724a");
            QMainMenu2.Size = new Size(148, 20);
            QMainMenu2.TabIndex = 3;
            QMainMenu2.Text = "QMainMenu2";
            //
            // QButton2
            //
            QButton2.Image = null;
            QButton2.Location = new Point(101, -3);
            QButton2.Name = "QButton2";
            QButton2.Size = new Size(44, 23);
            QButton2.TabIndex = 1;
            QButton2.Text = "Redo";
            //
            // QButton1
            //
            QButton1.Image = null;
            QButton1.Location = new Point(3, -3);
            QButton1.Name = "QButton1";
            QButton1.Size = new Size(44, 23);
            QButton1.TabIndex = 0;
            QButton1.Text = "Undo";
            //
            // QRibbonPage2
            //
            QRibbonPage2.ButtonOrder = 1;
            QRibbonPage2.Items.Add(QRibbonPanel7);
            QRibbonPage2.Items.Add(QRibbonPanel8);
            QRibbonPage2.Location = new Point(2, 31);
            QRibbonPage2.Name = "QRibbonPage2";
            QRibbonPage2.PersistGuid = new Guid("7e6039c5-dad4-4ba0-8951-998f33da1c5b");
            QRibbonPage2.Size = new Size(754, 79);
            QRibbonPage2.Text = "Format";
            //
            // QRibbonPanel7
            //
            QRibbonPanel7.Items.Add(QRibbonItem13);
            QRibbonPanel7.Title = "Font";
            //
            // QRibbonItem13
            //
            QRibbonItem13.Title = "Specify Font";
            //
            // QRibbonPanel8
            //
            QRibbonPanel8.Items.Add(QRibbonItem14);
            QRibbonPanel8.Title = "Background";
            //
            // QRibbonItem14
            //
            QRibbonItem14.Title = "Background";
            //
            // QRibbonPage3
            //
            QRibbonPage3.ButtonOrder = 2;
            QRibbonPage3.Items.Add(QRibbonPanel9);
            QRibbonPage3.Location = new Point(2, 31);
            QRibbonPage3.Name = "QRibbonPage3";
            QRibbonPage3.PersistGuid = new Guid("7126dbc7-641f-4782-8e0e-9b02adc18b3f");
            QRibbonPage3.Size = new Size(754, 79);
            QRibbonPage3.Text = "Print";
            QRibbonPage3.WrapTabAround = true;
            //
            // QRibbonPanel9
            //
            QRibbonPanel9.Items.Add(QRibbonItem15);
            QRibbonPanel9.Title = "Print";
            //
            // QRibbonItem15
            //
            QRibbonItem15.Icon = (Icon)resources.GetObject("QRibbonItem15.Icon");
            QRibbonItem15.Title = "Print";
            //
            // QRibbonPage4
            //
            QRibbonPage4.ButtonOrder = 3;
            QRibbonPage4.Items.Add(QRibbonPanel10);
            QRibbonPage4.Location = new Point(2, 31);
            QRibbonPage4.Name = "QRibbonPage4";
            QRibbonPage4.PersistGuid = new Guid("ad862ec4-20f9-4e1a-8b3e-36666430dcdf");
            QRibbonPage4.Size = new Size(754, 79);
            QRibbonPage4.Text = "About and Help";
            //
            // QRibbonPanel10
            //
            QRibbonPanel10.Items.Add(QRibbonItem1111);
            QRibbonPanel10.Items.Add(QRibbonItem19);
            QRibbonPanel10.Title = "About";
            //
            // QRibbonItem1111
            //
            QRibbonItem1111.Title = "About";
            //
            // QRibbonPanel1
            //
            QRibbonPanel1.Title = "Paste";
            //
            // QRibbonItem5
            //
            QRibbonItem5.Title = "Open File";
            //
            // QRibbonItem8
            //
            QRibbonItem8.Title = "Background Color";
            QRibbonItem8.Visible = false;
            //
            // QRibbonItem10
            //
            QRibbonItem10.Title = "Specify Font";
            //
            // QRibbonItem11
            //
            QRibbonItem11.Title = "Background";
            //
            // Timer1
            //
            Timer1.Enabled = true;
            //
            // QRibbonPanel6
            //
            QRibbonPanel6.Items.Add(QRibbonItem12);
            QRibbonPanel6.Title = "Font";
            //
            // QRibbonItem12
            //
            QRibbonItem12.Title = "Specify Font";
            //
            // PrintDialog1
            //
            PrintDialog1.UseEXDialog = true;
            PrintDialog1.Document = PrintDocument1;
            //
            // QRibbonItem17
            //
            QRibbonItem17.Title = "Help";
            //
            // QRibbonItem18
            //
            QRibbonItem18.Title = "Print Setup";
            //
            // QRibbonItem16
            //
            QRibbonItem16.Title = "Help";
            //
            // QRibbonItem19
            //
            QRibbonItem19.Title = "Help";
            //
            // Form1
            //
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(762, 515);
            Controls.Add(QPanel1);
            Controls.Add(QRibbonCaption1);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "Form1";
            Text = "RichTextEditor";
            ((ISupportInitialize)QRibbonCaption1).EndInit();
            QPanel1.ResumeLayout(false);
            QPanel1.PerformLayout();
            ((ISupportInitialize)QRibbon1).EndInit();
            QRibbon1.ResumeLayout(false);
            ((ISupportInitialize)QRibbonPage1).EndInit();
            ((ISupportInitialize)QMainMenu2).EndInit();
            QMainMenu2.ResumeLayout(false);
            ((ISupportInitialize)QRibbonPage2).EndInit();
            ((ISupportInitialize)QRibbonPage3).EndInit();
            ((ISupportInitialize)QRibbonPage4).EndInit();
            ResumeLayout(false);
        }

        internal virtual QRibbonCaption QRibbonCaption1
        {
            get
            {
                return _QRibbonCaption1;
            }
            // Synchronized locks the form instance for the whole setter, so two threads cannot
            // interleave the detach, assign and attach steps below.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate for the same method on the same form compares equal to the one
                // added before, so the -= below removes the earlier subscription.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonCaption1_ItemActivated);
                // Detach from the control being replaced first; otherwise the old control would
                // keep calling this form's handler after the property points elsewhere.
                if (_QRibbonCaption1 != null)
                {

                    _QRibbonCaption1.ItemActivated -= handler;
                }
                _QRibbonCaption1 = value;
                // Assigning null leaves the property cleared with no handler attached anywhere.
                if (_QRibbonCaption1 != null)
                {

                    _QRibbonCaption1.ItemActivated += handler;
                }
            }
        }

        /// <summary>
        /// QPanel1 raises no handled events, so its setter only stores the value.
        /// </summary>
        internal virtual QPanel QPanel1
        {
            get
            {
                return _QPanel1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QPanel1 = value;
            }
        }

        internal virtual QRibbon QRibbon1
        {
            get
            {
                return _QRibbon1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach, assign and attach sequence as QRibbonCaption1, routing
                // ItemActivated to QRibbon1_ItemActivated.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbon1_ItemActivated);
                if (_QRibbon1 != null)
                {

                    _QRibbon1.ItemActivated -= handler;
                }
                _QRibbon1 = value;
                if (_QRibbon1 != null)
                {
                    
                    _QRibbon1.ItemActivated += handler;
                }
            }
        }

        internal virtual QGlobalColorSchemeManager QGlobalColorSchemeManager1
        {
            get
            {
                return _QGlobalColorSchemeManager1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QGlobalColorSchemeManager1 = value;
            }
        }

        internal virtual QCompositeItemControl QCompositeItemControl1
        {
            get
            {
                return _QCompositeItemControl1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QCompositeItemControl1 = value;
            }
        }

        internal virtual QCompositeImage QCompositeImage1
        {
            get
            {
                return _QCompositeImage1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QCompositeImage1 = value;
            }
        }

        internal virtual QRibbonPage QRibbonPage1
        {
            get
            {
                return _QRibbonPage1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Activated is routed to QRibbonPage1_Activated_1, not to QRibbonPage1_Activated.
                EventHandler handler = new EventHandler(QRibbonPage1_Activated_1);
                if (_QRibbonPage1 != null)
                {

                    _QRibbonPage1.Activated -= handler;
                }
                _QRibbonPage1 = value;
                if (_QRibbonPage1 != null)
                {

                    _QRibbonPage1.Activated += handler;
                }
            }
        }

        internal virtual QRibbonPage QRibbonPage2
        {
            get
            {
                return _QRibbonPage2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(QRibbonPage2_Activated);
                if (_QRibbonPage2 != null)
                {

                    _QRibbonPage2.Activated -= handler;
                }
                _QRibbonPage2 = value;
                if (_QRibbonPage2 != null)
                {

                    _QRibbonPage2.Activated += handler;
                }
            }
        }

        internal virtual QStatusBar QStatusBar1
        {
            get
            {
                return _QStatusBar1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QStatusBar1 = value;
            }
        }

        internal virtual QRibbonPage QRibbonPage3
        {
            get
            {
                return _QRibbonPage3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(QRibbonPage3_Activated);
                if (_QRibbonPage3 != null)
                {

                    _QRibbonPage3.Activated -= handler;
                }
                _QRibbonPage3 = value;
                if (_QRibbonPage3 != null)
                {

                    _QRibbonPage3.Activated += handler;
                }
            }
        }

        internal virtual RichTextBox RichTextBox1
        {
            get
            {
                return _RichTextBox1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // TextChanged reaches RichTextBox1_TextChanged for typing and also for text
                // replaced by Open or Paste.
                EventHandler handler = new EventHandler(RichTextBox1_TextChanged);
                if (_RichTextBox1 != null)
                {
                    _RichTextBox1.TextChanged -= handler;
                }
                _RichTextBox1 = value;
                if (_RichTextBox1 != null)
                {
                    _RichTextBox1.TextChanged += handler;
                }
            }
        }

        internal virtual QRibbonPanel QRibbonPanel1
        {
            get
            {
                return _QRibbonPanel1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonPanel1 = value;
            }
        }

        internal virtual QRibbonPanel QRibbonPanel2
        {
            get
            {
                return _QRibbonPanel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonPanel2 = value;
            }
        }

        internal virtual QCompositeImage QCompositeImage2
        {
            get
            {
                return _QCompositeImage2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QCompositeImage2 = value;
            }
        }

        internal virtual QCompositeImage QCompositeImage3
        {
            get
            {
                return _QCompositeImage3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QCompositeImage3 = value;
            }
        }

        internal virtual QCompositeImage QCompositeImage5
        {
            get
            {
                return _QCompositeImage5;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QCompositeImage5 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem1
        {
            get
            {
                return _QRibbonItem1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Routes the Paste item on the Home page's ClipBoard panel to
                // QRibbonItem1_ItemActivated.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonItem1_ItemActivated);
                if (_QRibbonItem1 != null)
                {
                    _QRibbonItem1.ItemActivated -= handler;
                }
                _QRibbonItem1 = value;
                if (_QRibbonItem1 != null)
                {
                    _QRibbonItem1.ItemActivated += handler;
                }
            }
        }

        internal virtual QCompositeImage QCompositeImage4
        {
            get
            {
                return _QCompositeImage4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QCompositeImage4 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem2
        {
            get
            {
                return _QRibbonItem2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Copy on the ClipBoard panel.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonItem2_ItemActivated);
                if (_QRibbonItem2 != null)
                {
                    _QRibbonItem2.ItemActivated -= handler;
                }
                _QRibbonItem2 = value;
                if (_QRibbonItem2 != null)
                {
                    _QRibbonItem2.ItemActivated += handler;
                }
            }
        }

        internal virtual QRibbonItem QRibbonItem3
        {
            get
            {
                return _QRibbonItem3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Cut on the ClipBoard panel.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonItem3_ItemActivated);
                if (_QRibbonItem3 != null)
                {
                    _QRibbonItem3.ItemActivated -= handler;
                }
                _QRibbonItem3 = value;
                if (_QRibbonItem3 != null)
                {
                    _QRibbonItem3.ItemActivated += handler;
                }
            }
        }

        internal virtual QRibbonSeparator QRibbonSeparator1
        {
            get
            {
                return _QRibbonSeparator1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonSeparator1 = value;
            }
        }

        internal virtual QRibbonPanel QRibbonPanel3
        {
            get
            {
                return _QRibbonPanel3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonPanel3 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem4
        {
            get
            {
                return _QRibbonItem4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Save on the Saving Options panel.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonItem4_ItemActivated);
                if (_QRibbonItem4 != null)
                {
                    _QRibbonItem4.ItemActivated -= handler;
                }
                _QRibbonItem4 = value;
                if (_QRibbonItem4 != null)
                {
                    _QRibbonItem4.ItemActivated += handler;
                }
            }
        }

        internal virtual QRibbonItem QRibbonItem5
        {
            get
            {
                return _QRibbonItem5;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonItem5_ItemActivated);
                if (_QRibbonItem5 != null)
                {
                    _QRibbonItem5.ItemActivated -= handler;
                }
                _QRibbonItem5 = value;
                if (_QRibbonItem5 != null)
                {
                    _QRibbonItem5.ItemActivated += handler;
                }
            }
        }

        internal virtual QRibbonItem QRibbonItem6
        {
            get
            {
                return _QRibbonItem6;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Open on the Saving Options panel.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonItem6_ItemActivated);
                if (_QRibbonItem6 != null)
                {
                    _QRibbonItem6.ItemActivated -= handler;
                }
                _QRibbonItem6 = value;
                if (_QRibbonItem6 != null)
                {
                    _QRibbonItem6.ItemActivated += handler;
                }
            }
        }

        internal virtual QRibbonPanel QRibbonPanel4
        {
            get
            {
                return _QRibbonPanel4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonPanel4 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem7
        {
            get
            {
                return _QRibbonItem7;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Specify Font on the Home page; QRibbonItem13 does the same on the Format page.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonItem7_ItemActivated);
                if (_QRibbonItem7 != null)
                {
                    _QRibbonItem7.ItemActivated -= handler;
                }
                _QRibbonItem7 = value;
                if (_QRibbonItem7 != null)
                {
                    _QRibbonItem7.ItemActivated += handler;
                }
            }
        }

        internal virtual QButton QButton1
        {
            get
            {
                return _QButton1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Undo and Redo are ordinary Click events on QButton controls, not ribbon
                // ItemActivated events.
                EventHandler handler = new EventHandler(QButton1_Click);
                if (_QButton1 != null)
                {
                    _QButton1.Click -= handler;
                }
                _QButton1 = value;
                if (_QButton1 != null)
                {
                    _QButton1.Click += handler;
                }
            }
        }

        internal virtual QButton QButton2
        {
            get
            {
                return _QButton2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(QButton2_Click);
                if (_QButton2 != null)
                {
                    _QButton2.Click -= handler;
                }
                _QButton2 = value;
                if (_QButton2 != null)
                {
                    _QButton2.Click += handler;
                }
            }
        }

        internal virtual QRibbonPanel QRibbonPanel5
        {
            get
            {
                return _QRibbonPanel5;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonPanel5 = value;
            }
        }

        internal virtual ColorDialog ColorDialog1
        {
            get
            {
                return _ColorDialog1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ColorDialog1 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem8
        {
            get
            {
                return _QRibbonItem8;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonItem8 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem9
        {
            get
            {
                return _QRibbonItem9;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Background on the Home page; QRibbonItem14 does the same on the Format page.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonItem9_ItemActivated);
                if (_QRibbonItem9 != null)
                {
                    _QRibbonItem9.ItemActivated -= handler;
                }
                _QRibbonItem9 = value;
                if (_QRibbonItem9 != null)
                {
                    _QRibbonItem9.ItemActivated += handler;
                }
            }
        }

        internal virtual Label Label1
        {
            get
            {
                return _Label1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem10
        {
            get
            {
                return _QRibbonItem10;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonItem10 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem11
        {
            get
            {
                return _QRibbonItem11;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonItem11 = value;
            }
        }

        internal virtual Timer Timer1
        {
            get
            {
                return _Timer1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Timer1 = value;
            }
        }

        internal virtual QRibbonPanel QRibbonPanel7
        {
            get
            {
                return _QRibbonPanel7;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonPanel7 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem13
        {
            get
            {
                return _QRibbonItem13;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Specify Font on the Format page, handled exactly like QRibbonItem7.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonItem13_ItemActivated);
                if (_QRibbonItem13 != null)
                {
                    _QRibbonItem13.ItemActivated -= handler;
                }
                _QRibbonItem13 = value;
                if (_QRibbonItem13 != null)
                {
                    _QRibbonItem13.ItemActivated += handler;
                }
            }
        }

        internal virtual QRibbonPanel QRibbonPanel6
        {
            get
            {
                return _QRibbonPanel6;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonPanel6 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem12
        {
            get
            {
                return _QRibbonItem12;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonItem12 = value;
            }
        }

        internal virtual QRibbonPanel QRibbonPanel8
        {
            get
            {
                return _QRibbonPanel8;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonPanel8 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem14
        {
            get
            {
                return _QRibbonItem14;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Background on the Format page, handled exactly like QRibbonItem9.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonItem14_ItemActivated);
                if (_QRibbonItem14 != null)
                {
                    _QRibbonItem14.ItemActivated -= handler;
                }
                _QRibbonItem14 = value;
                if (_QRibbonItem14 != null)
                {
                    _QRibbonItem14.ItemActivated += handler;
                }
            }
        }

        internal virtual QRibbonPanel QRibbonPanel9
        {
            get
            {
                return _QRibbonPanel9;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonPanel9 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem15
        {
            get
            {
                return _QRibbonItem15;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The Print item is wired to QRibbonItem15_ItemActivated_1, not to
                // QRibbonItem15_ItemActivated.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonItem15_ItemActivated_1);
                if (_QRibbonItem15 != null)
                {
                    _QRibbonItem15.ItemActivated -= handler;
                }
                _QRibbonItem15 = value;
                if (_QRibbonItem15 != null)
                {
                    _QRibbonItem15.ItemActivated += handler;
                }
            }
        }

        internal virtual System.Drawing.Printing.PrintDocument PrintDocument1
        {
            get
            {
                return _PrintDocument1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The PrintPage subscription is what makes PrintDocument1.Print produce pages at
                // all.
                System.Drawing.Printing.PrintPageEventHandler handler = new System.Drawing.Printing.PrintPageEventHandler(PrintDocument1_PrintPage);
                if (_PrintDocument1 != null)
                {
                    _PrintDocument1.PrintPage -= handler;
                }
                _PrintDocument1 = value;
                if (_PrintDocument1 != null)
                {
                    _PrintDocument1.PrintPage += handler;
                }
            }
        }

        internal virtual PrintDialog PrintDialog1
        {
            get
            {
                return _PrintDialog1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PrintDialog1 = value;
            }
        }

        internal virtual QRibbonPage QRibbonPage4
        {
            get
            {
                return _QRibbonPage4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Activated is routed to QRibbonPage4_Activated.
                EventHandler handler = new EventHandler(QRibbonPage4_Activated);
                if (_QRibbonPage4 != null)
                {

                    _QRibbonPage4.Activated -= handler;
                }
                _QRibbonPage4 = value;
                if (_QRibbonPage4 != null)
                {

                    _QRibbonPage4.Activated += handler;
                }
            }
        }

        internal virtual QMainMenu QMainMenu2
        {
            get
            {
                return _QMainMenu2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QMainMenu2 = value;
            }
        }

        internal virtual QRibbonPanel QRibbonPanel10
        {
            get
            {
                return _QRibbonPanel10;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonPanel10 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem17
        {
            get
            {
                return _QRibbonItem17;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonItem17 = value;
            }
        }

        internal virtual PageSetupDialog PageSetupDialog1
        {
            get
            {
                return _PageSetupDialog1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PageSetupDialog1 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem18
        {
            get
            {
                return _QRibbonItem18;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonItem18 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem1111
        {
            get
            {
                return _QRibbonItem1111;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The About item's only handler, which opens AboutBox1.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonItem1111_ItemActivated);
                if (_QRibbonItem1111 != null)
                {
                    _QRibbonItem1111.ItemActivated -= handler;
                }
                _QRibbonItem1111 = value;
                if (_QRibbonItem1111 != null)
                {
                    _QRibbonItem1111.ItemActivated += handler;
                }
            }
        }

        internal virtual QRibbonItem QRibbonItem16
        {
            get
            {
                return _QRibbonItem16;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _QRibbonItem16 = value;
            }
        }

        internal virtual QRibbonItem QRibbonItem19
        {
            get
            {
                return _QRibbonItem19;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The Help item in the About panel, which opens Form2.
                QCompositeEventHandler handler = new QCompositeEventHandler(QRibbonItem19_ItemActivated);
                if (_QRibbonItem19 != null)
                {
                    _QRibbonItem19.ItemActivated -= handler;
                }
                _QRibbonItem19 = value;
                if (_QRibbonItem19 != null)
                {
                    _QRibbonItem19.ItemActivated += handler;
                }
            }
        }

        private void QRibbonPage1_Activated(object sender, EventArgs e)
        {
        }

        private void QRibbon1_ItemActivated(object sender, QCompositeEventArgs e)
        {
        }

        private void QRibbonItem1_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // Paste inserts the clipboard contents at the caret, replacing any selection. Pasted
            // formatting shows in the control, but Save writes only the plain Text.
            RichTextBox1.Paste();
        }

        private void QRibbonItem2_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // Copy puts the current selection on the clipboard and leaves the document unchanged.
            RichTextBox1.Copy();
        }

        private void QRibbonItem3_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // Cut puts the selection on the clipboard and removes it from the document; Undo can
            // bring it back.
            RichTextBox1.Cut();
        }

        private void QRibbonItem4_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // The dialog lists only .txt files. What gets written is RichTextBox1.Text, so the
            // font, background colour and any pasted formatting are not saved.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = "";
            saveFileDialog.Filter = "Text Files (*.txt)|*.txt";
            saveFileDialog.Title = "Save";
            // Cancel writes nothing and shows no message.
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;
            // A failure, such as a denied path or a locked file, is shown to the user. The writer
            // is closed, and its buffer flushed, when the using block ends, whatever happens.
            try
            {
                // StreamWriter(path) creates the file or overwrites an existing one, writing UTF-8
                // without a byte order mark.
                using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(saveFileDialog.FileName))
                {
                    streamWriter.Write(RichTextBox1.Text);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Save", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void QRibbonItem5_ItemActivated(object sender, QCompositeEventArgs e)
        {
        }

        private void QRibbonItem6_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // The same .txt filter as Save, so files written by Save show up here.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.FileName = "";
            openFileDialog.Filter = "Text Files (*.txt)|*.txt";
            openFileDialog.Title = "Open";
            // Cancel keeps the current document unchanged.
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            // A file that cannot be read keeps the current document and is reported, and the
            // reader is closed whatever happens.
            try
            {
                // StreamReader recognises a byte order mark for UTF-8 or UTF-16 and otherwise
                // reads the bytes as UTF-8.
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(openFileDialog.FileName))
                {
                    // Setting Text replaces the whole document in one step. The control's Font and
                    // BackColor stay as they were, so an opened file shows in the font chosen
                    // earlier.
                    RichTextBox1.Text = streamReader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void QRibbonItem7_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // Each call creates a fresh FontDialog, so it opens on its own default font, not the
            // editor's. Cancel leaves the font alone; OK sets the control's Font, which
            // PrintDocument1_PrintPage also uses for the printed text.
            FontDialog fontDialog = new FontDialog();
            if (fontDialog.ShowDialog() == DialogResult.OK)
                RichTextBox1.Font = fontDialog.Font;
        }

        private void QRibbonCaption1_ItemActivated(object sender, QCompositeEventArgs e)
        {
        }

        private void QButton1_Click(object sender, EventArgs e)
        {
            // Undo and Redo use the RichTextBox's own undo history, so they cover typing, Cut and
            // Paste in the control.
            RichTextBox1.Undo();
        }

        private void QButton2_Click(object sender, EventArgs e)
        {
            RichTextBox1.Redo();
        }

        private void QRibbonPage1_Activated_1(object sender, EventArgs e)
        {
        }

        private void QRibbonItem8_ItemActivated(object sender, QCompositeEventArgs e)
        {
        }

        private void QRibbonItem9_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // ColorDialog1 keeps its Color between calls, so it reopens on the last colour picked.
            // Only the screen background changes, because printing draws black text with no fill.
            if (ColorDialog1.ShowDialog() == DialogResult.OK)
                RichTextBox1.BackColor = ColorDialog1.Color;
        }

        private void RichTextBox1_TextChanged(object sender, EventArgs e)
        {
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Timer1 is already enabled by InitializeComponent, and Start leaves it running.
            Timer1.Start();
        }

        private void Button1_Click(object sender, EventArgs e)
        {
        }

        private void Button1_Click_1(object sender, EventArgs e)
        {
            // Opens Form2, the same form the Help items open.
            RTE.My.MyProject.Forms.Form2.Show();
        }

        private void QRibbonPanel6_ItemActivated(object sender, QCompositeEventArgs e)
        {
        }

        private void QRibbonPage2_Activated(object sender, EventArgs e)
        {
        }

        private void QRibbonItem13_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // Same steps as the Home page's Specify Font handler, QRibbonItem7_ItemActivated.
            FontDialog fontDialog = new FontDialog();
            if (fontDialog.ShowDialog() == DialogResult.OK)
                RichTextBox1.Font = fontDialog.Font;
        }

        private void QRibbonItem14_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // Same steps as QRibbonItem9_ItemActivated and shares ColorDialog1 with it, so both
            // pages start from the same colour.
            if (ColorDialog1.ShowDialog() == DialogResult.OK)
                RichTextBox1.BackColor = ColorDialog1.Color;
        }

        private void QRibbonItem15_ItemActivated(object sender, QCompositeEventArgs e)
        {
        }

        private void QRibbonPanel9_ItemActivated(object sender, QCompositeEventArgs e)
        {
        }

        private void QRibbonItem15_ItemActivated_1(object sender, QCompositeEventArgs e)
        {
            // The dialog is bound to PrintDocument1, so the printer chosen there is the one Print
            // uses; Cancel prints nothing. Print then raises PrintPage repeatedly until a page
            // reports no more pages.
            if (PrintDialog1.ShowDialog() == DialogResult.OK)
                PrintDocument1.Print();
        }

        private void QRibbonPage3_Activated(object sender, EventArgs e)
        {
        }

        // The count of characters already printed by the pages before this one.
        private int printedCharacters;

        /// <summary>
        /// Called by PrintDocument1.Print once per page. Each call draws one page from where the
        /// last one stopped and reports through e.HasMorePages whether another call is needed.
        /// </summary>
        private void PrintDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // The text not yet printed is drawn in the page's margins, one inch in from the edges
            // by default. The margins come in hundredths of an inch and are turned into points,
            // the unit the page is drawn in, in which Mono's text agrees with the page too. Long
            // lines wrap at the margin, and what does not fit goes on the next page until the
            // whole text is printed. Brushes.Black means the background colour chosen in the
            // editor is not printed.
            e.Graphics.PageUnit = GraphicsUnit.Point;
            // For example, a Letter page with default one-inch margins has MarginBounds of 100,
            // 100, 650, 900 hundredths of an inch. Multiplying by 0.72 gives a 468 by 648 point
            // rectangle starting 72 points in from the top-left corner.
            RectangleF margins = new RectangleF(e.MarginBounds.X * 0.72f, e.MarginBounds.Y * 0.72f, e.MarginBounds.Width * 0.72f, e.MarginBounds.Height * 0.72f);
            // On the first page printedCharacters is 0 and this is the whole text. On each later
            // page it is the part left after the characters earlier pages took.
            string text = RichTextBox1.Text.Substring(printedCharacters);
            int charactersOnPage, linesOnPage;
            // charactersOnPage is set to how many characters of text fit in the margin rectangle
            // once wrapped. MeasureString and DrawString use the same font, size and format, so
            // this count matches what DrawString puts on the page.
            e.Graphics.MeasureString(text, RichTextBox1.Font, margins.Size, StringFormat.GenericTypographic, out charactersOnPage, out linesOnPage);
            e.Graphics.DrawString(text, RichTextBox1.Font, Brushes.Black, margins, StringFormat.GenericTypographic);
            // For example, a 5000-character text with 3000 fitting on page one leaves
            // printedCharacters at 3000, and HasMorePages is true. Page two starts at index 3000;
            // if the remaining 2000 fit, the count reaches 5000 and HasMorePages is false.
            printedCharacters += charactersOnPage;
            // An empty document gives 0 < 0, which is false, so exactly one blank page is printed.
            e.HasMorePages = printedCharacters < RichTextBox1.Text.Length;
            // The count is reset after the last page because the field outlives the print job, and
            // the next Print must start again from the first character.
            if (!e.HasMorePages)
                printedCharacters = 0;
        }

        private void QRibbonPage4_Activated(object sender, EventArgs e)
        {
        }

        private void QRibbonItem16_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // Opens Form2, like the Help item QRibbonItem19.
            RTE.My.MyProject.Forms.Form2.Show();
        }

        private void QRibbonItem18_ItemActivated(object sender, QCompositeEventArgs e)
        {
        }

        private void QRibbonItem1111_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // The About item opens AboutBox1, while both Help handlers open Form2.
            RTE.My.MyProject.Forms.AboutBox1.Show();
        }

        private void QRibbonItem19_ItemActivated(object sender, QCompositeEventArgs e)
        {
            // The Help item on the About and Help page; it opens Form2.
            RTE.My.MyProject.Forms.Form2.Show();
        }
    }
}
