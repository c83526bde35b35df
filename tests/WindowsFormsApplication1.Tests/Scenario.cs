using System.Diagnostics;
using System.Windows.Forms;

namespace WindowsFormsApplication1.Tests
{
    /// <summary>
    /// The jobs that end the program with Environment.Exit run here, in a process of their own
    /// started by Run, from the program's first start.
    /// </summary>
    static class Scenario
    {
        static int Main(string[] args)
        {
            UI.Answer<Settings>(s => true, settings =>
            {
                if (args[0] == "close")
                {
                    settings.Close();
                    return;
                }
                // Saved first, then deleted from the main window's Settings.
                UI.Find<Button>(settings, "btnGeneratePin").PerformClick();
                UI.Find<Button>(settings, "btnSave").PerformClick();
                UI.Answer<Form1>(f => !settings.Visible, f =>
                {
                    UI.Answer<Settings>(s => s != settings, second =>
                    {
                        UI.AnswerMessageBox("OK");
                        UI.ClickLink(second, "lblDeleteAll");
                    });
                    UI.Find<Button>(f, "btnSettings").PerformClick();
                });
            });
            Application.Run(new Form1());
            return 0;
        }

        public static int Run(string name)
        {
            Process process = Process.Start(new ProcessStartInfo("mono", "\"" + new System.Uri(typeof(Scenario).Assembly.CodeBase).LocalPath + "\" " + name) { UseShellExecute = false });
            if (!process.WaitForExit(30000))
            {
                process.Kill();
                return -1;
            }
            return process.ExitCode;
        }
    }
}
