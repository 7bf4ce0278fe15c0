/*
 * Shows the local computer in a list: at the logical root "\" it lists ready drives, and inside a
 * folder a ".." row followed by entries that LocalClient reports through FoundProperty after
 * PropFind. Every move goes through the currentFolder setter, which refreshes the list, updates
 * the breadcrumb, records the visit in NavigationQueue and re-points the FileSystemWatcher, whose
 * events trigger a refresh on the UI thread. Logical paths carry a leading "\" that
 * LogicalPath2Physical strips. Files dragged in are captured on DragEnter and handed to
 * WebDavClient on drop; dragging items out offers their physical paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Ralrinia.DevSuite.Components;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Management;

namespace BraviVel
{
    public class QdwLocalTree : QDockingWindow,
        INavigation
    {
        /// <summary>
        /// Logical root standing for the drive list; the setter turns an empty path into it, and
        /// RefreshFolder shows drives for it instead of a folder.
        /// </summary>
        public const string RootFolder = @"\";

        /// <summary>
        /// Accessors lock the instance while combining delegates into onStatusChange, which the
        /// panel calls with status text such as the selection or an error message.
        /// </summary>
        public event StatusChangeHandler StatusChange
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                onStatusChange += value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                onStatusChange -= value;
            }
        }

        // Summary:
        //     The drive type cannot be determined.
        public const long DRIVE_UNKNOWN = 0L;
        //
        // Summary:
        //     The root directory does not exist.
        public const long DRIVE_NO_ROOT_DIR = 1L;
        //
        // Summary:
        //     The disk can be removed from the drive.
        public const long DRIVE_REMOVABLE = 2L;
        //
        // Summary:
        //     The disk cannot be removed from the drive.
        public const long DRIVE_FIXED = 3L;
        //     
        //     network drive
        public const long DRIVE_REMOTE = 4L;
        //     
        // Summary:
        //     The drive is a CD-ROM drive.
        public const long DRIVE_CDROM = 5L;
        //     
        // Summary:
        //     The drive is a RAM disk.
        public const long DRIVE_RAMDISK = 6L;

        // Summary:
        //     Retrieves the type of the specified disk based on the drive letter.           
        [DllImport("kernel32.dll")]
        public static extern long GetDriveType(string driveLetter);

        /// <summary>
        /// Watches one folder, without subdirectories, for file and folder name changes; its Path
        /// follows currentFolder but stays where it was while the drive list is shown.
        /// </summary>
        private FileSystemWatcher FsWatcher;

        /// <summary>
        /// Takes the form "\" for the drive list, "\D:" for a drive and "\D:\Temp" below it, as
        /// lvFolder_DoubleClick builds them.
        /// </summary>
        string _currentFolder;    //Logical Folder

        LocalClient client;
        StatusChangeHandler onStatusChange;
        CClipboardData clipData;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView lvFolder;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ImageList imageList1;
        private BreadCrumb breadCrumb1;

        public string currentFolder
        {
            get
            {
                return _currentFolder;
            }
            set
            {
                string curr = value;
                if (curr == "")
                {
                    curr = RootFolder;
                }
                // The field is assigned before RefreshFolder because RefreshFolder reads
                // _currentFolder, not the new value.
                if (_currentFolder != curr)
                {
                    _currentFolder = curr;
                    RefreshFolder();
                    breadCrumb1.Path = curr;
                    queue.Visit(null, curr);
                    // At "\" (length 1) there is no folder to watch, so the watcher keeps its
                    // previous path; "\D:" and deeper map to physical paths such as "D:\".
                    if (_currentFolder.Length >= 2)
                    {
                        // Setting Path throws for a folder that does not exist; the error is only
                        // traced, and the list and breadcrumb already updated stay as they are.
                        try
                        {
                            FsWatcher.Path = this.LogicalPath2Physical(_currentFolder);
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.WriteLine(ex.Message);
                        }
                    }
                }
                else
                {
                    // Re-entering the current folder, for example by clicking the breadcrumb's
                    // last part, does no refresh and only reports this.
                    onStatusChange(@"Already in the same folder");
                }
            }
        }

        #region INavigation Members

        public void GoRefresh()
        {
            RefreshFolder();
        }
        public void GoHome()
        {
            currentFolder = RootFolder;
        }
        public void BrowseBack()
        {
            // When VisitBack gives null, the folder is left as it is.
            Location loc = queue.VisitBack();
            if (loc != null)
            {
                currentFolder = loc.path;
            }
        }
        public void BrowseForward()
        {
            Location loc = queue.VisitForward();
            if (loc != null)
            {
                currentFolder = loc.path;
            }
        }
        public bool CanBack()
        {
            return queue.CanBack();
        }
        public bool CanForward()
        {
            return queue.CanForward();
        }
        #endregion

        /// <summary>
        /// History behind BrowseBack and BrowseForward; the currentFolder setter records each new
        /// folder in it.
        /// </summary>
        NavigationQueue queue;

        public QdwLocalTree()
        {
            queue = new NavigationQueue();
            client = new LocalClient();
            client.FoundProperty += new FoundPropertyHandler(client_FoundProperty);
            // Must run before the image list is touched and before GoHome, which uses lvFolder and
            // breadCrumb1.
            InitializeComponent();
            // The system's small folder icon, when available, replaces the "folder" image from
            // resources under the same key.
            Icon folderIcon = Win32.FolderSmallIcon;
            if (folderIcon != null)
            {
                imageList1.Images.RemoveByKey("folder");
                imageList1.Images.Add("folder", folderIcon.ToBitmap());
            }
            // All four watcher events go to one handler that refreshes whatever folder is current,
            // whichever name changed.
            FsWatcher = new FileSystemWatcher();
            FsWatcher.Path = "C:";
            // An empty Filter watches every name in the folder.
            FsWatcher.Filter = "";
            FsWatcher.IncludeSubdirectories = false;
            FsWatcher.EnableRaisingEvents = true;
            FsWatcher.NotifyFilter = (NotifyFilters.FileName | NotifyFilters.DirectoryName);
            FsWatcher.Changed += new FileSystemEventHandler(this.FileSysWatcher_Changed);
            FsWatcher.Created += new FileSystemEventHandler(this.FileSysWatcher_Changed);
            FsWatcher.Deleted += new FileSystemEventHandler(this.FileSysWatcher_Changed);
            FsWatcher.Renamed += new RenamedEventHandler(this.FileSysWatcher_Changed);
            // _currentFolder is still null here, so "\" counts as a change and the drive list is
            // filled.
            GoHome();
        }
        /// <summary>
        /// Watcher events arrive on a worker thread; Invoke runs GoRefresh on the UI thread and
        /// waits for it, and every event rebuilds the whole list.
        /// </summary>
        private void FileSysWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            this.Invoke(new VoidDelegate(this.GoRefresh));
        }

        /// <summary>
        /// Adds one entry reported by LocalClient during PropFind, after the ".." row that
        /// RefreshFolder added first.
        /// </summary>
        private void client_FoundProperty(WebDavFile file)
        {
            ListViewItem item = Common.GetListViewItem(file, imageList1);
            lvFolder.Items.Add(item);
        }

        /// <summary>
        /// The WMI query for every logical disk runs when Get is called, and the result collection
        /// goes to the caller.
        /// </summary>
        protected ManagementObjectCollection getDrives()
        {
            // use WMI 
            ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * From Win32_LogicalDisk ");
            return query.Get();
        }

        /// <summary>
        /// Fills the list with one row per ready drive, captioned "label (D:\)", with an image key
        /// chosen by drive type; a drive that throws while being read is traced and left out.
        /// </summary>
        private void PopulateDriveList()
        {
            ListViewItem item;
            string img = null;
            this.Cursor = Cursors.WaitCursor;
            // Clear ListView control. 
            lvFolder.Items.Clear();

            DriveInfo[] allDrives = DriveInfo.GetDrives();
            // Obtain drive information.

            foreach (DriveInfo drive in allDrives)
            {
                try
                {
                    {
                        // Drives with no media, such as an empty CD drive, report not ready and
                        // are skipped.
                        if (!drive.IsReady)
                        {
                            continue;
                        }
                        switch (drive.DriveType)
                        {
                            case DriveType.Removable:
                                img = "removable";
                                break;
                            case DriveType.Fixed:
                                // Only the C: drive gets the "localA" image; other fixed drives
                                // get "local".
                                if (drive.Name == @"C:\")
                                {
                                    img = "localA";
                                }
                                else
                                {
                                    img = "local";
                                }
                                break;
                            case DriveType.CDRom:
                                img = "cddvd";
                                break;
                            case DriveType.Network:
                                img = "network";
                                if (WebDavClient.siDriveLetter != null)
                                {
                                    // The continue below leaves the switch and moves the foreach
                                    // to the next drive, so the mapped WebDAV letter gets no row.
                                    if (WebDavClient.siDriveLetter == drive.Name)
                                    {
                                        continue; // already mapped as the WebDAV drive - SKIP it!
                                    }
                                }
                                break;
                            default:
                                img = "local";
                                break;
                        }
                    }

                    string volumeLabel = "";
                    if (drive.VolumeLabel != null)
                    {
                        volumeLabel = drive.VolumeLabel;
                    }

                    item = new ListViewItem(volumeLabel + " (" + drive.Name + ")");
                    item.ImageKey = img;

                    WebDavFile file = new WebDavFile();
                    // The Tag's name drops the trailing backslash, "D:\" becoming "D:", so
                    // lvFolder_DoubleClick joins it to "\" as "\D:" and ItemDrag offers "D:\".
                    string full = drive.Name;
                    if (full.EndsWith(@"\"))
                        full = full.Substring(0, full.Length - 1);
                    file.Name = full;
                    file.isFolder = true;
                    item.Tag = file;

                    lvFolder.Items.Add(item);

                    System.Diagnostics.Trace.WriteLine(drive.ToString());
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                }
            }

            this.Cursor = Cursors.Default;
        }

        private void lvFolder_DoubleClick(object sender, EventArgs e)
        {
            // Only a single selection opens or enters anything.
            if (lvFolder.SelectedItems.Count != 1)
            {
                return;
            }
            string name = lvFolder.SelectedItems[0].Text;
            if (name == "..")
            {
                BrowseBackUpOneLevel();
                return;
            }

            WebDavFile file = lvFolder.SelectedItems[0].Tag as WebDavFile;
            if (file == null)
            {
                return;
            }
            if (!file.isFolder)
            {
                try
                {
                    // Files are opened by the shell with their associated program; a failure is
                    // shown as status text rather than thrown.
                    string fullName = this.LogicalPath2Physical(currentFolder + @"\" + file.Name);
                    System.Diagnostics.Process.Start(fullName);
                }
                catch (Exception ex)
                {

                    onStatusChange(ex.Message);
                }
                return;
            }

            // Join examples: at "\" with "D:" gives "\D:"; at "\D:" with "Temp" gives "\D:\Temp";
            // with no current folder the name alone is used.
            string curr = this.currentFolder;
            if (curr == RootFolder)
            {
                currentFolder = curr + file.Name;
            }
            else if (curr == null || curr.Length == 0)
            {
                currentFolder = file.Name;
            }
            else
            {
                currentFolder = curr + @"\" + file.Name;
            }
        }
        /// <summary>
        /// Turns a logical path into a file-system path by removing a single leading backslash and
        /// giving the rest in the local form (LocalClient.ToLocalPath), so "\D:\Temp" becomes
        /// "D:\Temp" on Windows and "\/\tmp\a" becomes "/tmp/a" where "/" is the separator. A
        /// drive alone, "\D:", becomes its root "D:\" (a bare "D:" is that drive's current folder).
        /// Null returns null, and "\" becomes an empty string.
        /// </summary>
        public string LogicalPath2Physical(string path)
        {
            if (path == null)
            {
                return null;
            }
            if (path.Length == 3 && path[0] == '\\' && path[2] == ':')
            {
                path += @"\";
            }
            if (path.StartsWith(@"\"))    // trim off the leading '\'!
            {
                return LocalClient.ToLocalPath(path.Substring(1));
            }
            return LocalClient.ToLocalPath(path);
        }

        /// <summary>
        /// Inside a folder the ".." row goes first and has no Tag, so selection and drag code that
        /// reads WebDavFile passes over it; PropFind then adds the entries. At "\" or "" the drives
        /// are listed instead.
        /// </summary>
        public void RefreshFolder()
        {
            lvFolder.Items.Clear();
            if (_currentFolder != RootFolder && _currentFolder != "")
            {
                ListViewItem upItem = new ListViewItem("..");
                upItem.ImageKey = "back";
                lvFolder.Items.Add(upItem);
                client.PropFind(this.LogicalPath2Physical(_currentFolder));
                return;
            }
            PopulateDriveList();
        }

        /// <summary>
        /// Going "+/.." folder: current folder path should be will be
        /// removed last level path
        /// </summary>
        public void BrowseBackUpOneLevel()
        {
            // Cuts the last "\" part: "\D:\Temp" gives "\D:", and "\D:" (last "\" at index 0)
            // gives "", which the setter turns into the drive list.
            int lastIndex = currentFolder.LastIndexOf('\\');
            if (lastIndex < 0)	// must come to the Drive List
            {
                currentFolder = "";
                return;
            }
            if (lastIndex == 2 && currentFolder.Length == 3) // must come to the Drive List ( "C:\")
            {
                currentFolder = "";
                return;
            }
            currentFolder = currentFolder.Substring(0, lastIndex);
        }

        /// <summary>
        /// Each drag that enters captures its file list afresh, which lvFolder_DragDrop later
        /// passes on and lvFolder_DragLeave discards.
        /// </summary>
        private void lvFolder_DragEnter(object sender, DragEventArgs e)
        {
            clipData = new CClipboardData();
            clipData.ExtractDragData(e);
            e.Effect = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll;
        }

        private void lvFolder_DragLeave(object sender, EventArgs e)
        {
            clipData = null;
        }

        private void lvFolder_DragDrop(object sender, DragEventArgs e)
        {
            // The drive list "\" has length 1, so it is refused; "\D:" and deeper pass.
            if (_currentFolder.Length < 2) // drive level drop, not folder yet.
            {
                onStatusChange("Please drop to a drive or a folder.");
                return;
            }
            // The target is the physical folder, "\D:\Temp" becoming "D:\Temp", and the list is
            // the one captured at DragEnter.
            WebDavClient.ScheduleUploadDownload(this.LogicalPath2Physical(_currentFolder), clipData.fileList);
        }

        /// <summary>
        /// Every drag movement allows all effects, replacing what DragEnter set.
        /// </summary>
        private void lvFolder_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        private void lvFolder_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (lvFolder.SelectedItems.Count == 0)
            {
                return;
            }
            // Sized for the whole selection; rows skipped below leave unused slots that
            // Array.Resize trims to the i names filled.
            string[] sItems = new string[lvFolder.SelectedItems.Count];
            int i = 0;
            StringBuilder sb = new StringBuilder();
            foreach (ListViewItem item in lvFolder.SelectedItems)
            {
                // The entry's own name is dragged, "D:" for a drive and not its shown
                // "label (D:\)"; the ".." row, which names no entry, is left out.
                WebDavFile file = item.Tag as WebDavFile;
                if (file == null)
                {
                    continue;
                }
                string s = file.Name;
                // Names are joined as a double-click joins them: at the drive list "\" and "D:"
                // give "\D:", the drive's root.
                if (currentFolder != "")
                {
                    // Inside a folder, "\D:" and "Temp" give "\D:\Temp", offered as "D:\Temp".
                    s = this.LogicalPath2Physical((currentFolder == RootFolder ? currentFolder : currentFolder + @"\") + s);
                }
                sItems[i] = s;
                sb.AppendLine(s);
                i++;
            }
            Array.Resize(ref sItems, i);
            // KEEP creating new object: SetData only add one for once
            DataObject dataObject = new DataObject(DataFormats.FileDrop, sItems);
            // The same paths, one per line, are offered as text for targets that take no file
            // list.
            dataObject.SetData(DataFormats.StringFormat, sb.ToString());

            // Only copy is offered to the drop target.
            this.DoDragDrop(dataObject, DragDropEffects.Copy);
        }

        /// <summary>
        /// Status shows the folder when nothing is selected, a count for several items and the
        /// entry's name for one; the ".." row alone reports nothing.
        /// </summary>
        private void lvFolder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvFolder.SelectedItems.Count == 0)
            {
                //nothing has been selected.
                onStatusChange("Current Folder : " + currentFolder);
                return;
            }
            if (lvFolder.SelectedItems.Count != 1)
            {
                onStatusChange("Selected Items  Count : " + lvFolder.SelectedItems.Count);
                return;
            }
            WebDavFile file = lvFolder.SelectedItems[0].Tag as WebDavFile;
            if (file != null)
            {
                onStatusChange(file.Name);
            }
        }

        /// <summary>
        /// Breadcrumb paths are logical paths, split on "\", and go through the setter like any
        /// other move.
        /// </summary>
        private void breadCrumb1_PathClicked(string path)
        {
            currentFolder = path;
        }

        private void QdwLocalTree_DockChanged(object sender, EventArgs e)
        {
        }


        #region INavigation Members


        public event NavigationSourceChangedHandler NavigationSourceChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                onNavigationSourceChanged += value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                onNavigationSourceChanged -= value;
            }
        }

        #endregion

        NavigationSourceChangedHandler onNavigationSourceChanged;

        /// <summary>
        /// When the list gains focus, subscribers learn this panel is now the navigation source.
        /// </summary>
        private void lvFolder_Enter(object sender, EventArgs e)
        {
            if (onNavigationSourceChanged != null)
                onNavigationSourceChanged(this);
        }

        public void NewOperation(NotifyInfos infos)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The watcher stops with the panel, so no change reaches a disposed control.
            if (disposing)
            {
                FsWatcher.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The image keys named here are the ones PopulateDriveList, RefreshFolder and the
        /// constructor look up, and the event wiring sends every list interaction to the handlers
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QdwLocalTree));
            this.lvFolder = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.breadCrumb1 = new BreadCrumb();
            this.SuspendLayout();
            // 
            // lvFolder
            // 
            this.lvFolder.AllowDrop = true;
            this.lvFolder.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFolder.FullRowSelect = true;
            this.lvFolder.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvFolder.Location = new System.Drawing.Point(0, 34);
            this.lvFolder.Name = "lvFolder";
            this.lvFolder.Size = new System.Drawing.Size(668, 412);
            this.lvFolder.SmallImageList = this.imageList1;
            this.lvFolder.TabIndex = 0;
            this.lvFolder.UseCompatibleStateImageBehavior = false;
            this.lvFolder.View = System.Windows.Forms.View.Details;
            this.lvFolder.SelectedIndexChanged += new System.EventHandler(this.lvFolder_SelectedIndexChanged);
            this.lvFolder.DoubleClick += new System.EventHandler(this.lvFolder_DoubleClick);
            this.lvFolder.Enter += new System.EventHandler(this.lvFolder_Enter);
            this.lvFolder.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvFolder_DragDrop);
            this.lvFolder.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvFolder_DragEnter);
            this.lvFolder.DragLeave += new System.EventHandler(this.lvFolder_DragLeave);
            this.lvFolder.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvFolder_ItemDrag);
            this.lvFolder.DragOver += new System.Windows.Forms.DragEventHandler(this.lvFolder_DragOver);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 318;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Size";
            this.columnHeader2.Width = 132;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Date";
            this.columnHeader3.Width = 202;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Type";
            this.columnHeader4.Width = 135;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "mycomputer");
            this.imageList1.Images.SetKeyName(1, "localA");
            this.imageList1.Images.SetKeyName(2, "local");
            this.imageList1.Images.SetKeyName(3, "removable");
            this.imageList1.Images.SetKeyName(4, "network");
            this.imageList1.Images.SetKeyName(5, "cddvd");
            this.imageList1.Images.SetKeyName(6, "folder");
            this.imageList1.Images.SetKeyName(7, "back");
            this.imageList1.Images.SetKeyName(8, "unknown");
            // 
            // breadCrumb1
            // 
            this.breadCrumb1.BackColor = System.Drawing.SystemColors.Info;
            this.breadCrumb1.Color1 = System.Drawing.Color.FromArgb(254, 225, 122);
            this.breadCrumb1.Color2 = System.Drawing.Color.FromArgb(254, 174, 66);
            this.breadCrumb1.Delim = ">";
            this.breadCrumb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.breadCrumb1.HeaderBand = false;
            this.breadCrumb1.HeaderBandSize = 12;
            this.breadCrumb1.HomeLabel = "ROOT";
            this.breadCrumb1.Location = new System.Drawing.Point(0, 0);
            this.breadCrumb1.Name = "breadCrumb1";
            this.breadCrumb1.Path = null;
            this.breadCrumb1.PathSeparator = '\\';
            this.breadCrumb1.ShowImages = false;
            this.breadCrumb1.Size = new System.Drawing.Size(668, 34);
            this.breadCrumb1.Spacer = 3;
            this.breadCrumb1.TabIndex = 1;
            this.breadCrumb1.Text = "breadCrumb1";
            this.breadCrumb1.Wrap = true;
            this.breadCrumb1.PathClicked += new BreadCrumb.PathClickedHandler(this.breadCrumb1_PathClicked);
            // 
            // QdwLocalTree
            // 
            this.AllowDrop = true;
            this.CanClose = false;
            this.CausesValidation = false;
            this.ColorScheme.DockingWindowBackground1.SetColor("VistaBlack", System.Drawing.SystemColors.Control, false);
            this.Controls.Add(this.lvFolder);
            this.Controls.Add(this.breadCrumb1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "QdwLocalTree";
            this.Size = new System.Drawing.Size(668, 464);
            this.SlidingTime = 250;
            this.Text = "My Computer";
            this.ToolTipText = "My Local Computer";
            this.DockChanged += new System.EventHandler(this.QdwLocalTree_DockChanged);
            this.ResumeLayout(false);

        }

    }
}
