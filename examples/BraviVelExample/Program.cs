using System;
using System.Drawing;
using System.Windows.Forms;
using BraviVel;

namespace BraviVelExample
{
    /// <summary>
    /// Hosts QdwLocalTree: a form with the panel docked and a status line fed by StatusChange.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Form form = new Form();
            form.Text = "BraviVel";
            form.ClientSize = new Size(700, 500);
            StatusBar status = new StatusBar();
            QdwLocalTree panel = new QdwLocalTree();
            panel.Dock = DockStyle.Fill;
            panel.StatusChange += delegate(string message) { status.Text = message; };
            form.Controls.Add(panel);
            form.Controls.Add(status);
            Application.Run(form);
        }
    }
}
