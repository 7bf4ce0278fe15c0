/*
 * Holds the file paths carried by a drag so the drop handler can read them after the drag events
 * end; fileList stays null until ExtractDragData runs.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices.ComTypes;

namespace BraviVel
{
    public class CClipboardData
    {
        public Array fileList;

        private static string[] formatStrings = new string[] { 
            "System.String", 
	        "UnicodeText", 
	        "Text", 
	        "HTML Format", 
	        "Rich Text Format", 
	        "UntrustedDragDrop", 
	        "FileGroupDescriptor", 
	        "FileGroupDescriptorW", 
	        "FileContents", 
	        "UniformResourceLocator"};

        public CClipboardData()
        {
            fileList = null;
        }

        public void ExtractDragData(DragEventArgs e)
        {
            // GetData returns null when the drag carries no FileDrop data, such as plain text, so
            // fileList is null then.
            fileList = (Array)e.Data.GetData(DataFormats.FileDrop);	//for windows

            e.Effect = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll;
        }

    }
}
