using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The stand-in engraver and UCPInterface's state are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorreMex.Tests
{
    static class Support
    {
        /// <summary>Runs the message loop until the condition holds or the time is up.</summary>
        public static bool Pump(Func<bool> condition, int ms = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>Makes a file of the given size whose full path is a multiple of 8 chars long.</summary>
        public static string MakeFile(string name, int size)
        {
            string dir = Path.Combine(Path.GetTempPath(), "torremex-tests");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            while (path.Length % 8 != 0) path = Path.Combine(dir, "_" + Path.GetFileName(path));
            File.WriteAllBytes(path, new byte[size]);
            return path;
        }

        /// <summary>Empties the stand-in's queue and brings its pipe back up.</summary>
        public static void ResetEngraver()
        {
            UCPInterface.PurgeJobs();
            UCPInterface.DeleteAfterJobComplete(false);
            UCPInterface.ReconnectPipe();
        }

        public static T Field<T>(object o, string name)
        {
            Type t = o as Type ?? o.GetType();
            FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            return (T)f.GetValue(o is Type ? null : o);
        }
    }

    /// <summary>
    /// Answers every message box shown on this thread with the given result, and keeps
    /// "caption: text" of each.
    /// </summary>
    sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Seen = new List<string>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public MessageBoxes(DialogResult answer)
        {
            timer.Tick += (s, e) =>
            {
                var forms = new List<Form>();
                foreach (Form f in Application.OpenForms) forms.Add(f);
                foreach (Form f in forms)
                    if (f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None)
                    {
                        Seen.Add(f.Text + ": " + Support.Field<string>(f, "msgbox_text"));
                        f.DialogResult = answer;
                    }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    /// <summary>A UCPInterface polling the stand-in engraver, with an empty queue.</summary>
    public abstract class EngraverTest : IDisposable
    {
        protected readonly UCPInterface Ucp;

        protected EngraverTest()
        {
            Support.ResetEngraver();
            Ucp = new UCPInterface();
            Ucp.PrinterName = "Office";
        }

        public virtual void Dispose()
        {
            Ucp.DisableTimer();
        }
    }
}
