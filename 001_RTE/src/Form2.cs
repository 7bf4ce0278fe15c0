/*
 * Builds a borderless help window with a caption strip on top and one tab page. The tab page holds
 * four link labels on the left, a vertical line at x = 143 and a read-only rich text box on the
 * right. Clicking a link replaces the text box contents with a fixed answer for that topic. Click
 * handlers are attached inside the LinkLabel property setters, so they get wired when
 * InitializeComponent assigns each label. The constructor also adds the new instance to a static
 * list of weak references before building its controls.
 */
namespace RTE;

using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Ralrinia.DevSuite.Components;
using Ralrinia.DevSuite.Components.Ribbon;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.PowerPacks;

using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;

/// <summary>
/// Help and Support Form
/// </summary>
[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
public class Form2 : System.Windows.Forms.Form
{
	/// <summary>
	/// Form constructor
	/// </summary>
	[DebuggerNonUserCode]
	public Form2() : base()
	{
		// Records this form in the shared static list through a WeakReference, so the entry never
		// keeps the form alive.
		__ENCAddToList(this);
		// Builds and lays out the child controls; assigning the LinkLabel properties here is also
		// what hooks up their click handlers.
		this.InitializeComponent();
	}

	/// <summary>
	/// Disposes the form and its components
	/// </summary>
	/// <param name="disposing"></param>
	[DebuggerNonUserCode]
	protected override void Dispose(bool disposing)
	{
		// The finally block makes base.Dispose run even if disposing the component container
		// throws.
		try
		{
			// The container is released only on an explicit Dispose (disposing true) and only if
			// it was created; a finalizer call skips it.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
		}
		finally
		{
			base.Dispose(disposing);
		}
	}

	System.ComponentModel.IContainer components;

	/// <summary>
	/// Initializes the form
	/// </summary>
	[DebuggerStepThrough()]
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new(typeof(Form2));
		this.QRibbonCaption1 = new QRibbonCaption();
		this.QTabControl1 = new QTabControl();
		this.QTabPage1 = new QTabPage();
		this.RichTextBox1 = new RichTextBox();
		this.LinkLabel4 = new LinkLabel();
		this.LinkLabel3 = new LinkLabel();
		this.LinkLabel2 = new LinkLabel();
		this.LinkLabel1 = new LinkLabel();
		this.ShapeContainer1 = new ShapeContainer();
		this.LineShape1 = new Microsoft.VisualBasic.PowerPacks.LineShape();
		((System.ComponentModel.ISupportInitialize)this.QRibbonCaption1).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.QTabControl1).BeginInit();
		this.QTabControl1.SuspendLayout();
		this.QTabPage1.SuspendLayout();
		this.SuspendLayout();
		// 
		// QRibbonCaption1
		// 
		this.QRibbonCaption1.Location = new System.Drawing.Point(0, 0);
		this.QRibbonCaption1.Name = "QRibbonCaption1";
		this.QRibbonCaption1.Size = new System.Drawing.Size(740, 28);
		this.QRibbonCaption1.TabIndex = 0;
		this.QRibbonCaption1.Text = "Help and Support - RichTextBox";
		// 
		// QTabControl1
		// 
		this.QTabControl1.ActiveTabPage = this.QTabPage1;
		this.QTabControl1.Controls.Add(this.QTabPage1);
		this.QTabControl1.Dock = DockStyle.Fill;
		this.QTabControl1.Location = new System.Drawing.Point(0, 28);
		this.QTabControl1.Name = "QTabControl1";
		this.QTabControl1.PersistGuid = new System.Guid("b56bff30-1790-46a3-8b3c-ebbc771e1429");
		this.QTabControl1.Size = new System.Drawing.Size(740, 453);
		this.QTabControl1.TabIndex = 1;
		this.QTabControl1.Text = "QTabControl1";
		// 
		// QTabPage1
		// 
		this.QTabPage1.ButtonOrder = 0;
		this.QTabPage1.Controls.Add(this.RichTextBox1);
		this.QTabPage1.Controls.Add(this.LinkLabel4);
		this.QTabPage1.Controls.Add(this.LinkLabel3);
		this.QTabPage1.Controls.Add(this.LinkLabel2);
		this.QTabPage1.Controls.Add(this.LinkLabel1);
		this.QTabPage1.Controls.Add(this.ShapeContainer1);
		this.QTabPage1.Location = new System.Drawing.Point(0, 30);
		this.QTabPage1.Name = "QTabPage1";
		this.QTabPage1.PersistGuid = new Guid("929c532a-2da1-4472-a9e9-c48a9e045f4b");
		this.QTabPage1.Size = new System.Drawing.Size(738, 421);
		this.QTabPage1.Text = "FAQ and Help";
		// 
		// RichTextBox1
		// 
		this.RichTextBox1.Location = new System.Drawing.Point(166, 3);
		this.RichTextBox1.Name = "RichTextBox1";
		this.RichTextBox1.ReadOnly = true;
		this.RichTextBox1.Size = new System.Drawing.Size(569, 415);
		this.RichTextBox1.TabIndex = 5;
		this.RichTextBox1.Text = "";
		// 
		// LinkLabel4
		// 
		this.LinkLabel4.AutoSize = true;
		this.LinkLabel4.Location = new System.Drawing.Point(3, 129);
		this.LinkLabel4.Name = "LinkLabel4";
		this.LinkLabel4.Size = new System.Drawing.Size(123, 15);
		this.LinkLabel4.TabIndex = 4;
		this.LinkLabel4.TabStop = true;
		this.LinkLabel4.Text = "Editing Problems FAQ";
		// 
		// LinkLabel3
		// 
		this.LinkLabel3.AutoSize = true;
		this.LinkLabel3.Location = new System.Drawing.Point(3, 84);
		this.LinkLabel3.Name = "LinkLabel3";
		this.LinkLabel3.Size = new System.Drawing.Size(128, 15);
		this.LinkLabel3.TabIndex = 3;
		this.LinkLabel3.TabStop = true;
		this.LinkLabel3.Text = "Printing Problems FAQ";
		// 
		// LinkLabel2
		// 
		this.LinkLabel2.AutoSize = true;
		this.LinkLabel2.Location = new System.Drawing.Point(3, 47);
		this.LinkLabel2.Name = "LinkLabel2";
		this.LinkLabel2.Size = new System.Drawing.Size(128, 15);
		this.LinkLabel2.TabIndex = 2;
		this.LinkLabel2.TabStop = true;
		this.LinkLabel2.Text = "Start Up Problems FAQ";
		// 
		// LinkLabel1
		// 
		this.LinkLabel1.AutoSize = true;
		this.LinkLabel1.Location = new System.Drawing.Point(3, 9);
		this.LinkLabel1.Name = "LinkLabel1";
		this.LinkLabel1.Size = new System.Drawing.Size(91, 15);
		this.LinkLabel1.TabIndex = 0;
		this.LinkLabel1.TabStop = true;
		this.LinkLabel1.Text = "Installation FAQ";
		// 
		// ShapeContainer1
		// 
		this.ShapeContainer1.Location = new System.Drawing.Point(0, 0);
		this.ShapeContainer1.Margin = new Padding(0);
		this.ShapeContainer1.Name = "ShapeContainer1";
		this.ShapeContainer1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {this.LineShape1});
		this.ShapeContainer1.Size = new System.Drawing.Size(738, 421);
		this.ShapeContainer1.TabIndex = 1;
		this.ShapeContainer1.TabStop = false;
		// 
		// LineShape1
		// 
		this.LineShape1.Name = "LineShape1";
		this.LineShape1.X1 = 143;
		this.LineShape1.X2 = 143;
		this.LineShape1.Y1 = -2;
		this.LineShape1.Y2 = 422;
		// 
		// Form2
		// 
		this.AutoScaleDimensions = new SizeF(6.0f, 13.0f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(740, 481);
		this.Controls.Add(this.QTabControl1);
		this.Controls.Add(this.QRibbonCaption1);
		FormBorderStyle = FormBorderStyle.None;
		this.Icon = (Icon)resources.GetObject("$this.Icon");
		this.MaximizeBox = false;
		this.Name = "Form2";
		this.Text = "Help and Support - RichTextBox";
		((System.ComponentModel.ISupportInitialize)this.QRibbonCaption1).EndInit();
		((System.ComponentModel.ISupportInitialize)this.QTabControl1).EndInit();
		this.QTabControl1.ResumeLayout(false);
		this.QTabPage1.ResumeLayout(false);
		this.QTabPage1.PerformLayout();
		this.ResumeLayout(false);
	}


	private QRibbonCaption _QRibbonCaption1;

	internal virtual QRibbonCaption QRibbonCaption1
	{
		[DebuggerNonUserCode]
		get
		{
			return this._QRibbonCaption1;
		}

		// Synchronized locks on this form instance for the length of the setter, so two threads
		// cannot assign the field at once.
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			this._QRibbonCaption1 = value;
		}
	}

	private QTabControl _QTabControl1;

	internal virtual QTabControl QTabControl1
	{
		[DebuggerNonUserCode]
		get
		{
			return this._QTabControl1;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			this._QTabControl1 = value;
		}
	}

	private QTabPage _QTabPage1;

	internal virtual QTabPage QTabPage1
	{
		[DebuggerNonUserCode]
		get
		{
			return this._QTabPage1;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			this._QTabPage1 = value;
		}
	}

	private LinkLabel _LinkLabel1;

	internal virtual LinkLabel LinkLabel1
	{
		[DebuggerNonUserCode]
		get
		{
			return this._LinkLabel1;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			// A delegate built from the same target and method compares equal to the one added
			// earlier, so the -= below removes that earlier subscription.
			LinkLabelLinkClickedEventHandler handler = this.LinkLabel1_LinkClicked;
			// Unhooks the old label first, so a label swapped out no longer writes into this
			// form's text box; a null on either side is skipped.
			if (this._LinkLabel1 != null)
			{
				this._LinkLabel1.LinkClicked -= handler;
			}

			this._LinkLabel1 = value;
			if (this._LinkLabel1 != null)
			{
				this._LinkLabel1.LinkClicked += handler;
			}
		}
	}

	private ShapeContainer _ShapeContainer1;

	internal virtual ShapeContainer ShapeContainer1
	{
		[DebuggerNonUserCode]
		get
		{
			return this._ShapeContainer1;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			this._ShapeContainer1 = value;
		}
	}

	private Microsoft.VisualBasic.PowerPacks.LineShape _LineShape1;

	internal virtual Microsoft.VisualBasic.PowerPacks.LineShape LineShape1
	{
		[DebuggerNonUserCode]
		get
		{
			return this._LineShape1;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			this._LineShape1 = value;
		}
	}

	private RichTextBox _RichTextBox1;

	internal virtual RichTextBox RichTextBox1
	{
		[DebuggerNonUserCode]
		get
		{
			return this._RichTextBox1;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			this._RichTextBox1 = value;
		}
	}

	private LinkLabel _LinkLabel4;

	internal virtual LinkLabel LinkLabel4
	{
		[DebuggerNonUserCode]
		get
		{
			return this._LinkLabel4;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			LinkLabelLinkClickedEventHandler handler = this.LinkLabel4_LinkClicked;
			if (this._LinkLabel4 != null)
			{
				this._LinkLabel4.LinkClicked -= handler;
			}

			this._LinkLabel4 = value;
			if (this._LinkLabel4 != null)
			{
				this._LinkLabel4.LinkClicked += handler;
			}
		}
	}

	private LinkLabel _LinkLabel3;

	internal virtual LinkLabel LinkLabel3
	{
		[DebuggerNonUserCode]
		get
		{
			return this._LinkLabel3;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			LinkLabelLinkClickedEventHandler handler = this.LinkLabel3_LinkClicked;
			if (this._LinkLabel3 != null)
			{
				this._LinkLabel3.LinkClicked -= handler;
			}

			this._LinkLabel3 = value;
			if (this._LinkLabel3 != null)
			{
				this._LinkLabel3.LinkClicked += handler;
			}
		}
	}

	private LinkLabel _LinkLabel2;

	internal virtual LinkLabel LinkLabel2
	{
		[DebuggerNonUserCode]
		get
		{
			return this._LinkLabel2;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			LinkLabelLinkClickedEventHandler handler = this.LinkLabel2_LinkClicked;
			if (this._LinkLabel2 != null)
			{
				this._LinkLabel2.LinkClicked -= handler;
			}

			this._LinkLabel2 = value;
			if (this._LinkLabel2 != null)
			{
				this._LinkLabel2.LinkClicked += handler;
			}
		}
	}

	private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		// Assigning Text replaces the whole contents; ReadOnly only blocks typing by the user, not
		// this assignment.
		this.RichTextBox1.Text = "Our setups are powered by Visual Studio, Actual Installer or MSI Factory. Its quite unlikely that you have ocurred a Installation error. If there is a launching problem, you may obtain another setup excutable for our website or you can navigate to C:/Program Files/RichTextEditor and then on the main excutable, right click and click sent to and then desktop(create shortcut)";
	}

	private void LinkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		this.RichTextBox1.Text = "If you have any start up errors like Unhandled Expressions you are free to report our website or send a message through support forms. These are programming errors that often occur in Visual Basic applications. ";
	}

	private void LinkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		this.RichTextBox1.Text = "If you have any printing errors, you have to install or re-install your printer device software. RTE cannot print to Microsoft XPS Printer as that is a local printer.";
	}

	private void LinkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		this.RichTextBox1.Text = "If you have editting errors, you may have ocurred with an unhandled expression which is non-predictable and happens because RTE has programming errors. Please report them to us at our website. ";
	}


	/// <summary>
	/// Static and shared by every Form2 instance; WeakReferences let the forms in it still be
	/// collected.
	/// </summary>
	private static System.Collections.Generic.List<WeakReference> __ENCList = new System.Collections.Generic.List<WeakReference>();
	[DebuggerNonUserCode()]
	private static void __ENCAddToList(object value)
	{
		// The lock is needed because the list is static and forms could be constructed on more
		// than one thread.
		lock (__ENCList)
		{
			// Dead entries are purged only when the next Add would grow the backing array.
			// Example: Capacity 4, Count 4, with only items 0 and 2 alive, item 2 moves to slot 1
			// and liveCount ends at 2.
			if (__ENCList.Count == __ENCList.Capacity)
			{
				int liveCount = 0;
				for (int i = 0; i < __ENCList.Count; i++)
				{
					WeakReference item = __ENCList[i];
					if (item.IsAlive)
					{
						// liveCount is the next slot to fill; an item is copied only when an
						// earlier dead entry has left a gap before it.
						if (liveCount != i)
						{
							__ENCList[liveCount] = item;
						}
						liveCount++;
					}
				}
				// Everything from liveCount onward is either dead or already copied forward.
				__ENCList.RemoveRange(liveCount, __ENCList.Count - liveCount);
				// Shrinks the capacity to the live count, so this check stays cheap until the list
				// fills up again. If every entry was alive, nothing is removed and the Add below
				// grows the list.
				__ENCList.Capacity = __ENCList.Count;
			}
			__ENCList.Add(new WeakReference(value));
		}
	}
}
