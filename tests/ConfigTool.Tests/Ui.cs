using ConfigConectorWebApi;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ConfigTool.Tests
{
    /// <summary>
    /// Runs the program's windows in the test process: the data files are laid in the working
    /// directory the program reads, and modal boxes are answered as a user would.
    /// </summary>
    public static class Ui
    {
        public static frmConfig Open()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles("data", "*.json", SearchOption.AllDirectories))
            {
                string target = file.Substring("data/".Length);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(target)));
                File.Copy(file, target, true);
            }
            frmConfig main = new frmConfig();
            main.Show();
            return main;
        }

        public static T Screen<T>(frmConfig main) where T : Form
        {
            return (T)Get<Panel>(main, "pnlConteiner").Controls[0];
        }

        /// <summary>
        /// Opens the first stored engine for editing.
        /// </summary>
        public static frmConfigConectorSub Edit(frmConfig main)
        {
            Click(Screen<frmConfigConector>(main), "btnEditar");
            return Screen<frmConfigConectorSub>(main);
        }

        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static object Call(object form, string name, params object[] args)
        {
            return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        public static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        public static void Type(Form form, string textBox, string text)
        {
            form.Controls.Find(textBox, true)[0].Text = text;
        }

        public static JObject ReadJson(string path)
        {
            return JObject.Parse(File.ReadAllText(path));
        }

        /// <summary>
        /// Answers every modal box while alive: message boxes with Answer, the text prompt with
        /// Input and OK. The messages shown are kept in order (Mono's message box holds its text in
        /// msgbox_text).
        /// </summary>
        public sealed class Dialogs : IDisposable
        {
            public DialogResult Answer = DialogResult.Yes;
            public string Input;
            public readonly List<string> Messages = new List<string>();
            private readonly Timer timer = new Timer { Interval = 50 };

            public Dialogs()
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.DialogResult == DialogResult.None).ToList())
                    {
                        if (form is frmMessageBoxByTextBox)
                        {
                            form.Controls.Find("txtQuestion", true)[0].Text = Input;
                            form.DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            Messages.Add(Get<string>(form, "msgbox_text"));
                            form.DialogResult = Answer;
                        }
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }
    }
}
