/*
 * Starts the program: opens the main window, and when project files are given on the command line
 * (read by runProjects from index 3 on) crawls them once the window has been shown, that is after
 * its Load handler has checked the key and let the window live.
 */
using System;
using System.Windows.Forms;

namespace brilaTro
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            FormMain form = new FormMain();
            if (args.Length > 3)
            {
                form.Shown += delegate { form.runProjects(args); };
            }
            Application.Run(form);
        }
    }
}
