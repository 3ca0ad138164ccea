using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The forms share one UI thread, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace cycling.Tests
{
    static class Jatekok
    {
        const BindingFlags Minden = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        public static readonly string Adatok = AppDomain.CurrentDomain.BaseDirectory;

        // Creates the game as Program does for the argument and shows it, so that its Load runs
        // with the working directory at the given folder (by default the data beside the tests).
        public static Form Indit(string nev, string mappa = null)
        {
            Directory.SetCurrentDirectory(mappa ?? Adatok);
            Form f = (Form)ProgramHiv("Jatek", nev);
            f.Show();
            return f;
        }

        // Runs the action and answers each message box it opens; returns them as "caption: text".
        public static List<string> Uzenetek(Action a)
        {
            List<string> lista = new List<string>();
            Timer t = new Timer();
            t.Interval = 20;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        lista.Add(f.Text + ": " + Mezo(f, "msgbox_text"));
                        f.Close();
                        break;
                    }
            };
            t.Start();
            try { a(); }
            finally { t.Dispose(); }
            return lista;
        }

        public static object Mezo(object o, string nev)
        {
            return o.GetType().GetField(nev, Minden).GetValue(o);
        }

        public static void Beallit(object o, string nev, object ertek)
        {
            o.GetType().GetField(nev, Minden).SetValue(o, ertek);
        }

        public static object Hiv(object o, string nev, params object[] args)
        {
            return o.GetType().GetMethod(nev, Minden).Invoke(o, args);
        }

        public static object ProgramHiv(string nev, params object[] args)
        {
            return typeof(memory).Assembly.GetType("cycling.Program").GetMethod(nev, Minden).Invoke(null, args);
        }

        // Runs the quizzes' 1 s pause and 16 flashes that judge a marked answer; the action, if
        // any, runs after the first flash.
        public static void Kiertekel(Form f, Action villogasKozben = null)
        {
            Gomb(f, "timer_jelol_Tick");
            for (int i = 0; i < 16; i++)
            {
                Gomb(f, "timer_villog_Tick");
                if (i == 0 && villogasKozben != null)
                    villogasKozben();
            }
        }

        // New game, rules and exit of a quiz do nothing while an answer flashes.
        public static void GombokVarnak(Form f)
        {
            Assert.Empty(Uzenetek(() =>
            {
                Gomb(f, "button_newgame_Click");
                Gomb(f, "button_szabaly_Click");
                Gomb(f, "button_exit_Click");
            }));
            Assert.Equal(3, Mezo(f, "status"));
            Assert.False(f.IsDisposed);
        }

        // Between questions they work: rules, then a new game, then exit.
        public static void GombokKerdesekKozott(Form f, string szabaly)
        {
            Assert.StartsWith(szabaly, Uzenetek(() => Gomb(f, "button_szabaly_Click")).Single());
            Gomb(f, "button_newgame_Click");
            Assert.Equal(0, Mezo(f, "status"));
            Assert.True(((Control)Mezo(f, "groupBox_mod")).Enabled);
            Gomb(f, "button_exit_Click");
            Assert.True(f.IsDisposed);
        }

        // Calls a button's Click handler, as a click on it does.
        public static void Gomb(Form f, string nev)
        {
            Hiv(f, nev, f, EventArgs.Empty);
        }
    }
}
