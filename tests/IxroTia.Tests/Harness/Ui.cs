using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit.Sdk;

namespace IxroTia.Tests.Harness
{
    /// <summary>
    /// All WinForms code runs on one UI thread; the test thread posts to it and looks at the open
    /// forms between steps, so it can act on a modal dialog while ShowDialog runs.
    /// A message box (Mono's MessageBoxForm) that a test does not expect fails the test.
    /// </summary>
    public static class Ui
    {
        public static int TimeoutMs = 15000;
        static Control marshal;
        static readonly List<Exception> errors = new List<Exception>();

        public static void Init()
        {
            if (marshal != null) return;
            var ready = new ManualResetEvent(false);
            var t = new Thread(() =>
            {
                Application.ThreadException += (s, e) => { lock (errors) errors.Add(e.Exception); };
                marshal = new Control();
                marshal.CreateControl();
                IntPtr h = marshal.Handle;
                ready.Set();
                // On Mono an exception in a Timer tick leaves Application.Run: note it and go on.
                while (true)
                {
                    try { Application.Run(); return; }
                    catch (Exception e) { lock (errors) errors.Add(e); }
                }
            });
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            ready.WaitOne();
        }

        /// <summary>Posts the action to the UI thread without waiting (for actions that open a modal dialog).</summary>
        public static Task Start(Action a)
        {
            var done = new TaskCompletionSource<bool>();
            marshal.BeginInvoke((MethodInvoker)(() =>
            {
                try { a(); done.SetResult(true); }
                catch (Exception e) { done.SetException(e); }
            }));
            return done.Task;
        }

        /// <summary>Waits for a started action; an unexpected message box or an exception on the UI thread fails.</summary>
        public static void Wait(Task t)
        {
            DateTime end = DateTime.Now.AddMilliseconds(TimeoutMs);
            while (!t.Wait(50))
            {
                CheckNoMessage();
                if (DateTime.Now > end) throw new XunitException("UI action timed out; open forms: " + OpenForms());
            }
            t.GetAwaiter().GetResult();
            CheckErrors();
        }

        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public static void Do(Action a) { Wait(Start(a)); }

        /// <summary>Runs the function on the UI thread and returns its value.</summary>
        public static T Get<T>(Func<T> f)
        {
            T r = default(T);
            Do(() => r = f());
            return r;
        }

        /// <summary>Runs the action, expecting one message box: answers it and returns its text.</summary>
        public static string Message(Action a, DialogResult answer = DialogResult.OK)
        {
            Task t = Start(a);
            string text = NextMessage(answer);
            Wait(t);
            return text;
        }

        /// <summary>Waits for the next message box (from an action in flight), answers it, returns its text.</summary>
        public static string NextMessage(DialogResult answer = DialogResult.OK)
        {
            string text = Poll(() => CloseMessage(answer), "a message box");
            CheckErrors();
            return text;
        }

        /// <summary>Waits until a form of type T is open and shown, and returns it.</summary>
        public static T WaitForm<T>() where T : Form
        {
            return Poll(() =>
            {
                CheckNoMessage();
                return Get(() => Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible));
            }, "form " + typeof(T).Name);
        }

        /// <summary>Fails on a message box left open (closing it) or an exception raised on the UI thread.</summary>
        public static void CheckNoMessage()
        {
            string text = CloseMessage(DialogResult.OK);
            if (text != null) throw new XunitException("Unexpected message box: " + text);
            CheckErrors();
        }

        /// <summary>Closes every open form (after a test); fails if a message box was among them.</summary>
        public static void CloseAll()
        {
            try { CheckNoMessage(); }
            finally
            {
                for (int i = 0; i < 100 && Get(() => Application.OpenForms.Count) > 0; i++, Thread.Sleep(20))
                    Get(() => { Form f = Application.OpenForms[Application.OpenForms.Count - 1]; if (f.Modal) f.DialogResult = DialogResult.Cancel; else f.Dispose(); return 0; });
                lock (errors) errors.Clear();
            }
        }

        /// <summary>A private field of a form or control (a designer control), by name.</summary>
        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new XunitException("No field " + name + " on " + o.GetType().Name);
        }

        /// <summary>Calls a private method of a form (an event handler), by name.</summary>
        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>The grid's rows as the text of their cells (new-row placeholder left out).</summary>
        public static List<string[]> Rows(DataGridView grid)
        {
            return Get(() => grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()).ToList());
        }

        static string CloseMessage(DialogResult answer)
        {
            return Get0(() =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm");
                if (box == null) return null;
                string text = Field<string>(box, "msgbox_text");
                box.DialogResult = answer;
                return text;
            });
        }

        static string OpenForms()
        {
            return Get0(() => string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " '" + f.Text + "'")));
        }

        // Synchronous call that does not look for message boxes (used by the looking itself).
        static T Get0<T>(Func<T> f)
        {
            return (T)marshal.Invoke(f);
        }

        static T Poll<T>(Func<T> f, string what) where T : class
        {
            DateTime end = DateTime.Now.AddMilliseconds(TimeoutMs);
            for (T r = f(); ; r = f())
            {
                if (r != null) return r;
                if (DateTime.Now > end) throw new XunitException("Timed out waiting for " + what + "; open forms: " + OpenForms());
                Thread.Sleep(50);
            }
        }

        static void CheckErrors()
        {
            Exception[] e;
            lock (errors) { e = errors.ToArray(); errors.Clear(); }
            if (e.Length > 0) throw new XunitException("Exception on the UI thread: " + e[0]);
        }
    }

    /// <summary>Base of UI tests: after each test every form is closed and a stray message box fails it.</summary>
    [Xunit.Collection("App")]
    public abstract class UiTest : IDisposable
    {
        protected readonly AppFixture App;
        protected UiTest(AppFixture app) { App = app; }
        public virtual void Dispose() { Ui.CloseAll(); }
    }
}
