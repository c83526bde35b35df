/*
 * Stands in for a user at the program's forms. Configure stores settings as the Settings dialog
 * would. Answer and its wrappers register timers that find a dialog by type and match and then act
 * on it. They are registered before the action that shows the dialog, since a modal dialog blocks
 * the caller. Pump waits for a condition while handling messages, which is where those timers
 * fire. The assembly attribute runs the tests one at a time, as they share the stored settings and
 * Application.OpenForms.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsFormsApplication1.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would: stores settings, answers modal dialogs from
    /// a timer of their message loop, and waits for the program by pumping messages.
    /// </summary>
    static class UI
    {
        /// <summary>
        /// 44 Base64 characters, the length Settings accepts for an encryption key.
        /// </summary>
        public const string Key44 = "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=";

        /// <summary>Stores hosted-mode settings as Settings.btnSave_Click does.</summary>
        public static string Configure(string pin, string encryptionKey)
        {
            ProtectedSettings appSettings = new ProtectedSettings();
            // A new object key on each call keeps runs from sharing stored customers.
            string objectKey = "test-" + Guid.NewGuid();
            // Reset clears values left by earlier tests; Save writes them to user.config so that
            // forms created later read them.
            Properties.Settings.Default.Reset();
            Properties.Settings.Default.PIN = appSettings.EncodeProperty(pin);
            Properties.Settings.Default.S3ObjectKey = appSettings.EncodeProperty(objectKey);
            Properties.Settings.Default.EncryptionKey = appSettings.EncodeProperty(encryptionKey);
            Properties.Settings.Default.Save();
            return objectKey;
        }

        public static void Answer<T>(Func<T, bool> match, Action<T> act) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread inside whatever message loop runs,
            // nested modal ones included, so it can reach a dialog that blocks the test.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                // Only visible forms count; the first match in Application.OpenForms is used.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    // Stopped before act, so each registration answers one form only, and it
                    // cannot tick again inside a modal loop that act opens. Until a form matches,
                    // it keeps polling.
                    timer.Stop();
                    act(form);
                }
            };
            timer.Start();
        }

        /// <summary>Clicks a button of the next message box; returns its text through the callback.</summary>
        public static void AnswerMessageBox(string button, Action<string> shown = null)
        {
            // The message box is found by its internal type name, and its text is read from a
            // private field through reflection.
            Answer<Form>(f => f.GetType().Name == "MessageBoxForm", box =>
            {
                string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                shown?.Invoke(text);
                // First throws if no button carries the given text.
                box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            });
        }

        public static void AnswerPin(string pin)
        {
            // The PIN prompt is found by its title; its first text box and first button in
            // Controls order are used.
            Answer<Form>(f => f.Text == "PIN", prompt =>
            {
                prompt.Controls.OfType<TextBox>().First().Text = pin;
                prompt.Controls.OfType<Button>().First().PerformClick();
            });
        }

        /// <summary>
        /// Keeps handling messages, where timers from Answer fire, until done holds; the assert
        /// fails the test after 30 seconds.
        /// </summary>
        public static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < 30, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches child controls at any depth; index 0 throws if no control has the name.
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static void ClickLink(Control parent, string name)
        {
            LinkLabel link = Find<LinkLabel>(parent, name);
            // OnLinkClicked is protected; calling it with the first link raises LinkClicked as a
            // real click would.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        /// <summary>Starts the main window with a stored PIN and waits until the customers are loaded.</summary>
        public static Form1 Start(string pin, int customers)
        {
            // Registered first, so the PIN prompt that Form1 shows as it starts gets answered.
            AnswerPin(pin);
            Form1 form1 = new Form1();
            form1.Show();
            // Returns once the list holds the expected number of customers; Pump fails after 30
            // seconds otherwise.
            Pump(() => Find<ListBox>(form1, "lstClients").Items.Count == customers);
            return form1;
        }
    }
}
