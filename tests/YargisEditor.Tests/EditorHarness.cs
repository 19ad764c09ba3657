using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CoreClasses;

namespace YargisEditor.Tests
{
    /// <summary>
    /// Starts the editor as Program does behind the activation check (Program.StartEditor), runs a
    /// script once the window is shown, answers the modal dialogs the script expects, and closes the
    /// window, which ends the game loop.
    /// </summary>
    internal static class EditorHarness
    {
        private static readonly Queue<Func<Form, bool>> answers = new Queue<Func<Form, bool>>();

        /// <summary>Texts of the message boxes answered so far in this run.</summary>
        public static readonly List<string> Messages = new List<string>();

        public static void Run(Action<EditorContext> script, params string[] args)
        {
            Exception failure = null;
            bool started = false;
            DateTime deadline = DateTime.Now.AddSeconds(60);
            answers.Clear();
            Messages.Clear();
            // Each run starts from the default settings, whatever earlier runs left in the settings file.
            YargisEditor.Properties.Settings.Default.Reset();
            // The grid width combo holds hidden texts, so loading the settings reports a parse error.
            Expect(MessageBoxAnswer(DialogResult.OK));

            ThreadExceptionEventHandler onError = (s, e) => failure = failure ?? e.Exception;
            Application.ThreadException += onError;
            // Two timers: Mono does not tick a timer again while its own tick runs, and the script's
            // tick waits in the modal dialogs it opens, which the other timer answers.
            var answerTimer = new System.Windows.Forms.Timer { Interval = 30 };
            answerTimer.Tick += delegate
            {
                AnswerDialogs(ref failure);
                if (DateTime.Now > deadline)
                {
                    failure = failure ?? new TimeoutException("the editor did not finish in time");
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        f.DialogResult = f.GetType().Name == "MessageBoxForm" ? DialogResult.No : DialogResult.Cancel;
                    Application.OpenForms.OfType<EditorContext>().FirstOrDefault()?.Close();
                }
            };
            var scriptTimer = new System.Windows.Forms.Timer { Interval = 30 };
            scriptTimer.Tick += delegate
            {
                EditorContext editor = Application.OpenForms.OfType<EditorContext>().FirstOrDefault(f => f.Visible);
                if (editor == null || started)
                    return;
                started = true;
                scriptTimer.Stop();
                try
                {
                    script(editor);
                }
                catch (Exception e)
                {
                    failure = failure ?? e;
                }
                // What the script left unsaved is dropped: closing answers No to the unsaved-changes
                // question (answers a failed script left unused are dropped first).
                if (!editor.IsDisposed)
                {
                    answers.Clear();
                    if (editor.editorActions.IsModified())
                        Expect(MessageBoxAnswer(DialogResult.No));
                    editor.Close();
                }
            };
            answerTimer.Start();
            scriptTimer.Start();
            // Program runs from the editor's folder (it sets it before the activation check).
            string directory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                MethodInfo start = typeof(EditorContext).Assembly.GetType("Program").GetMethod("StartEditor", BindingFlags.NonPublic | BindingFlags.Static);
                start.Invoke(null, new object[] { new CommandLineOptions(args), args });
            }
            finally
            {
                answerTimer.Dispose();
                scriptTimer.Dispose();
                Application.ThreadException -= onError;
                Environment.CurrentDirectory = directory;
            }
            if (failure != null)
                throw new Exception("editor run failed: " + failure.Message, failure);
        }

        /// <summary>The next modal dialog is given to this answer; it returns false when it is not the dialog it expects.</summary>
        public static void Expect(Func<Form, bool> answer)
        {
            answers.Enqueue(answer);
        }

        public static Func<Form, bool> MessageBoxAnswer(DialogResult result)
        {
            return form =>
            {
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text == null)
                    return false;
                Messages.Add((string)text.GetValue(form));
                form.DialogResult = result;
                return true;
            };
        }

        /// <summary>Types the path into an open or save file dialog and confirms it.</summary>
        public static Func<Form, bool> FileDialogAnswer(string path, Action taken = null)
        {
            // Mono's file dialogs start in the user's desktop folder and refuse to confirm without it.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            return form =>
            {
                ComboBox name = AllControls(form).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                Button ok = AllControls(form).OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open");
                if (name == null || ok == null)
                    return false;
                name.Text = path;
                // Mono lists the folder on a worker thread that waits for the dialog, and closing the
                // dialog before the list is filled can hang both: the answer is given a moment later.
                var later = new System.Windows.Forms.Timer { Interval = 300 };
                later.Tick += delegate
                {
                    later.Dispose();
                    ok.PerformClick();
                    taken?.Invoke();
                };
                later.Start();
                return true;
            };
        }

        /// <summary>Like FileDialogAnswer, but the file is removed once the dialog has taken it, so it cannot be read.</summary>
        public static Func<Form, bool> VanishingFileAnswer(string path)
        {
            return FileDialogAnswer(path, () => File.Delete(path));
        }

        /// <summary>Hands the dialog, of the given type, to the action; the action closes it.</summary>
        public static Func<Form, bool> FormAnswer<T>(Action<T> answer) where T : Form
        {
            return form =>
            {
                if (!(form is T))
                    return false;
                answer((T)form);
                return true;
            };
        }

        /// <summary>A private field of the editor (or of any object), e.g. a ribbon button.</summary>
        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>Clicks a button of the editor (a field such as "rbbtnNew") as the user does: its Click event, with the handler the editor wired.</summary>
        public static void Click(object owner, string button)
        {
            Call(Field<Control>(owner, button), "OnClick", EventArgs.Empty);
        }

        /// <summary>Calls a non-public method, e.g. a key handler: Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Delete)).</summary>
        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .Single(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Lets the message loop (and so the game's updates) run for a while.</summary>
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in AllControls(c))
                    yield return child;
            }
        }

        private static readonly HashSet<Form> handled = new HashSet<Form>();

        private static void AnswerDialogs(ref Exception failure)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !handled.Contains(f)).ToArray())
            {
                // A dialog form shown again (a reused file dialog) is answered again.
                handled.Add(form);
                form.VisibleChanged += (s, e) => handled.Remove(form);
                if (answers.Count > 0 && answers.Peek()(form))
                {
                    answers.Dequeue();
                    continue;
                }
                failure = failure ?? new InvalidOperationException("unexpected dialog: " + form.GetType().Name + " " + form.Text);
                // No to a message box, so that the unsaved-changes question after a failure lets the window close.
                form.DialogResult = form.GetType().Name == "MessageBoxForm" ? DialogResult.No : DialogResult.Cancel;
            }
            handled.RemoveWhere(f => f.IsDisposed);
        }
    }
}
