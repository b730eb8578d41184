using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Revit.SDK.Samples.ImportExport.CS.Tests
{
    /// <summary>
    /// Drives the add-in's forms as a user would, against the running document service stand-in:
    /// builds them as the Revit command does, answers the dialogs they open (message boxes, the
    /// login, the file dialog) and pumps messages while waiting.
    /// </summary>
    public class Harness : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public Queue<string> Passwords = new Queue<string>(new[] { "anna-pass" });
        public string[] FilesToAdd = new string[0];
        public string Folder = Path.Combine(Path.GetTempPath(), "dorlefen-tests", Guid.NewGuid().ToString("N"));
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public Harness()
        {
            Directory.CreateDirectory(Folder);
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            timer.Tick += delegate { Answer(Application.OpenForms.Cast<Form>().LastOrDefault()); };
            timer.Start();
        }

        // Answers the dialog on top, if it is one, once this tick is over (Mono skips a timer's ticks
        // while its handler runs); the password queue keeps its last entry, and a null one cancels
        // the login.
        void Answer(Form form)
        {
            if (form is LoginForm)
            {
                string password = Passwords.Count > 1 ? Passwords.Dequeue() : Passwords.Peek();
                if (password == null) { form.BeginInvoke((Action)form.Close); return; }
                Find<TextBox>(form, "txtUsername").Text = "anna";
                Find<TextBox>(form, "txtPassword").Text = password;
                form.BeginInvoke((Action)Find<Button>(form, "btnLogin").PerformClick);
            }
            else if (form?.GetType().Name == "MessageBoxForm")
            {
                Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                form.BeginInvoke((Action)form.Controls.OfType<Button>().First(b => b.Text == "Yes" || b.Text == "OK").PerformClick);
            }
            else if (form?.GetType().Name == "DialogForm")
            {
                All(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = string.Join(" ", FilesToAdd.Select(f => "\"" + f + "\""));
                form.BeginInvoke((Action)All(form).OfType<Button>().First(b => b.Text == "Open").PerformClick);
            }
        }

        public string File(string name)
        {
            string path = Path.Combine(Folder, name);
            System.IO.File.WriteAllText(path, "content of " + name);
            return path;
        }

        /// <summary>The add-in's main window over a model, as the command opens it.</summary>
        public MainForm Main(string model)
        {
            var document = new Document(File(model));
            var mainForm = new MainForm(new MainData(new ExternalCommandData(new UIApplication(new UIDocument(document)))));
            mainForm.Show();
            return mainForm;
        }

        /// <summary>The upload form that MainForm's button opens for the ticked formats.</summary>
        public DorlefenUploadForm Upload(string model, bool rvt = true, bool ifc = true, int project = 0)
        {
            MainForm mainForm = Main(model);
            Find<ComboBox>(mainForm, "cbProjects").SelectedIndex = project;
            mainForm.chkFormatRVT.Checked = rvt;
            Find<CheckBox>(mainForm, "chkFormatIFC").Checked = ifc;
            Find<Button>(mainForm, "btnExport").PerformClick();
            return Application.OpenForms.OfType<DorlefenUploadForm>().Last();
        }

        public static void ClickLink(Control root, string name)
        {
            LinkLabel link = Find<LinkLabel>(root, name);
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        /// <summary>Points the form at a port where no service answers.</summary>
        public static void Offline(DorlefenUploadForm form)
        {
            typeof(DorlefenUploadForm).GetField("api", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new RestSharp.RestClient("http://127.0.0.1:1/"));
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public static List<UploadFile> Files(DorlefenUploadForm form, string list = "upload_files")
        {
            return (List<UploadFile>)typeof(DorlefenUploadForm).GetField(list, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static IEnumerable<Control> All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > 20) throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            timer.Stop();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
        }
    }
}
