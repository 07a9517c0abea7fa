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
            // A key refused in the Load handler disposes the form without closing it, and under
            // Mono the loop's quit message would go to the destroyed window; so at the loop's
            // first idle moment the context lets go of the form and the thread exits.
            ApplicationContext context = new ApplicationContext(form);
            Application.Idle += delegate { if (form.IsDisposed) { context.MainForm = null; Application.ExitThread(); } };
            Application.Run(context);
        }
    }
}
