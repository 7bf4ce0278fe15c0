using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraviVel;
using Xunit;

namespace RTE.Tests
{
    /// <summary>
    /// Drives QdwLocalTree as a host and a user do: a shown form holding the panel, the list and
    /// breadcrumb found among its controls, double-clicks and drops raised through the list.
    /// </summary>
    public class BraviVelTests : IDisposable
    {
        readonly Form form = new Form();
        readonly QdwLocalTree panel;
        readonly ListView list;
        readonly List<string> status = new List<string>();
        readonly string name = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public BraviVelTests()
        {
            Directory.CreateDirectory("C:/" + name);
            panel = new QdwLocalTree();
            panel.StatusChange += status.Add;
            form.Controls.Add(panel);
            form.Show();
            list = panel.Controls.OfType<ListView>().Single();
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete("C:/" + name, true);
        }

        string[] Texts(int column = 0)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.SubItems.Count > column ? i.SubItems[column].Text : null).ToArray();
        }

        static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        void Open(string text)
        {
            list.SelectedItems.Clear();
            list.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
            Raise(list, "OnDoubleClick", EventArgs.Empty);
        }

        void Drop(string file)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { file });
            Raise(list, "OnDragEnter", new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None));
            Raise(list, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));
        }

        [Fact]
        public void BrowsesDrivesFoldersHistoryAndBreadcrumb()
        {
            DriveInfo[] drives = DriveInfo.GetDrives().Where(d => d.IsReady).ToArray();
            Assert.Equal(drives.Select(d => d.VolumeLabel + " (" + d.Name + ")"), Texts());
            Open(Texts()[0]);
            Assert.Equal(@"\" + drives[0].Name.TrimEnd('\\'), panel.currentFolder);
            Assert.Equal("D:" + Path.DirectorySeparatorChar, panel.LogicalPath2Physical(@"\D:"));

            Directory.CreateDirectory("C:/" + name + "/sub");
            File.WriteAllBytes("C:/" + name + "/a.txt", new byte[1536]);
            panel.currentFolder = "C:";
            Open(name);
            Assert.Equal(new[] { "..", "sub", "a.txt" }, Texts());
            Assert.Equal(new[] { null, "", "1.5 KB" }, Texts(1));
            Assert.Equal("TXT File", Texts(3)[2]);
            Open("..");
            Assert.Equal("C:", panel.currentFolder);

            panel.BrowseBack();
            Assert.Equal(@"C:\" + name, panel.currentFolder);
            panel.BrowseForward();
            Assert.Equal("C:", panel.currentFolder);
            Assert.False(panel.CanForward());
            panel.GoHome();
            Assert.Equal(drives.Length, list.Items.Count);
            panel.BrowseBack();
            Assert.Equal("C:", panel.currentFolder);

            Open(name);
            Open("sub");
            BreadCrumb crumb = panel.Controls.OfType<BreadCrumb>().Single();
            Raise(crumb.Controls.Cast<Control>().Single(c => c.Text == name), "OnClick", EventArgs.Empty);
            Assert.Equal(@"C:\" + name, panel.currentFolder);
        }

        [Fact]
        public void ReportsSelectionSameFolderAndRefusedDrop()
        {
            list.Items[0].Selected = true;
            Assert.Equal(DriveInfo.GetDrives().First(d => d.IsReady).Name.TrimEnd('\\'), status.Last());
            list.SelectedItems.Clear();
            Assert.Equal(@"Current Folder : \", status.Last());
            panel.GoHome();
            Assert.Equal("Already in the same folder", status.Last());
            Drop(Path.GetFullPath("C:"));
            Assert.Equal("Please drop to a drive or a folder.", status.Last());
        }

        [Fact]
        public void DropCopiesTheFilesIntoTheCurrentFolder()
        {
            string source = Path.GetTempFileName();
            File.WriteAllText(source, "dropped");
            panel.currentFolder = @"C:\" + name;
            Drop(source);
            Assert.Equal("dropped", File.ReadAllText("C:/" + name + "/" + Path.GetFileName(source)));
            File.Delete(source);
        }

        [Fact]
        public void FileCreatedInTheWatchedFolderAppearsAfterRefresh()
        {
            panel.currentFolder = @"C:\" + name;
            File.WriteAllText("C:/" + name + "/new.txt", "");
            for (int i = 0; i < 100 && !Texts().Contains("new.txt"); i++)
            {
                System.Threading.Thread.Sleep(50);
                Application.DoEvents();
            }
            Assert.Contains("new.txt", Texts());
        }
    }
}
