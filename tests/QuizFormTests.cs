/*
 * Drives the photo quiz form through its private fields and event handlers by name, using the
 * Jatekok helpers. It checks the info counts, the filters that refuse to start a game, and how a
 * marked race and year are scored. A game is set up with Szuro before button_sz_indit_Click. It is
 * answered by choosing both combo boxes and pressing the mark button. Helyes turns the current
 * photo into combo indices, so the tests derive right or deliberately wrong answers from it rather
 * than from fixed data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace cycling.Tests
{
    public class QuizFormTests
    {
        static ComboBox Combo(Form f, string nev) { return (ComboBox)Jatekok.Mezo(f, nev); }

        /// <summary>
        /// Sets the race combo index, the first and last year, and the number of questions. The
        /// default count of 6 is what the other tests start with.
        /// </summary>
        static void Szuro(Form f, int verseny, int kezdo, int zaro, int darab = 6)
        {
            Combo(f, "comboBox_sz_verseny").SelectedIndex = verseny;
            ((NumericUpDown)Jatekok.Mezo(f, "numericUpDown_sz_evszamk")).Value = kezdo;
            ((NumericUpDown)Jatekok.Mezo(f, "numericUpDown_sz_evszamv")).Value = zaro;
            ((NumericUpDown)Jatekok.Mezo(f, "numericUpDown_sz_darabszam")).Value = darab;
        }

        // The combo indices of the current photo's race and year.
        static int[] Helyes(Form f)
        {
            // Kerdesek rows are photos: column 3 holds the race name and column 4 the year.
            // Aktualis lists the chosen rows in play order, and sorszam indexes it.
            string[,] kerdesek = (string[,])Jatekok.Mezo(f, "Kerdesek");
            string[,] kategoria = (string[,])Jatekok.Mezo(f, "Kategoria");
            int k = ((int[])Jatekok.Mezo(f, "Aktualis"))[(int)Jatekok.Mezo(f, "sorszam")];
            // The +1 skips the "(Nincs kiválasztva)" entry at combo index 0, so Giro d'Italia in
            // category row 1 becomes index 2. When the combo lists only one race, this value no
            // longer fits, and the tests pass 0 instead.
            int verseny = Enumerable.Range(0, kategoria.GetLength(0)).First(i => kategoria[i, 0] == kerdesek[k, 3]) + 1;
            // IndexOf on the live combo already counts the placeholder, so 2005 gives 1. When only
            // "2006" is listed, it gives 0.
            return new[] { verseny, Combo(f, "comboBox_v_evszam").Items.IndexOf(kerdesek[k, 4]) };
        }

        static void Megjelol(Form f, int verseny, int ev)
        {
            Combo(f, "comboBox_v_verseny").SelectedIndex = verseny;
            Combo(f, "comboBox_v_evszam").SelectedIndex = ev;
            Jatekok.Gomb(f, "button_v_megjelol_Click");
        }

        // Marks the answer, then runs the pause and the 16 flashes that judge it.
        static void Valasz(Form f, int verseny, int ev)
        {
            Megjelol(f, verseny, ev);
            Jatekok.Kiertekel(f);
        }

        [Fact]
        public void InfoCountsPhotosPerRaceAndYearUnderTheFilter()
        {
            using (Form f = Jatekok.Indit("kviz"))
            {
                Assert.Equal(new[] { "Információ: A játék számára összesen 12 darab kérdés áll rendelkezésre.\n\nEbből az aktuális szűrőfeltételeknek 12 darab kérdés felel meg." +
                    "\n\nTour de France: 2005 - 3 db; 2006 - 3 db;  Összesen - 6 db;\n\nGiro d'Italia: 2005 - 3 db; 2006 - 3 db;  Összesen - 6 db;" },
                    Jatekok.Uzenetek(() => Jatekok.Gomb(f, "button_sz_info_Click")));
                // Index 2 is Giro d'Italia, and the years are limited to 2005.
                Szuro(f, 2, 2005, 2005);
                Assert.Equal(new[] { "Információ: A játék számára összesen 12 darab kérdés áll rendelkezésre.\n\nEbből az aktuális szűrőfeltételeknek 3 darab kérdés felel meg." +
                    "\n\nGiro d'Italia: 2005 - 3 db;  Összesen - 3 db;" },
                    Jatekok.Uzenetek(() => Jatekok.Gomb(f, "button_sz_info_Click")));
            }
        }

        [Fact]
        public void StartAndFiltersThatStartNoGame()
        {
            using (Form f = Jatekok.Indit("kviz"))
            {
                Jatekok.Gomb(f, "button_sz_indit_Click");
                Assert.Equal(1, Jatekok.Mezo(f, "status"));
                Assert.Equal(new object[] { "(Nincs kiválasztva)", "Tour de France", "Giro d'Italia" }, Combo(f, "comboBox_v_verseny").Items.Cast<object>());
                Assert.Equal(new object[] { "(Nincs kiválasztva)", "2005", "2006" }, Combo(f, "comboBox_v_evszam").Items.Cast<object>());
                // The first six picks must be different photos, and six images must be loaded for
                // them.
                Assert.Equal(6, ((int[])Jatekok.Mezo(f, "Aktualis")).Take(6).Distinct().Count());
                Assert.Equal(6, ((Array)Jatekok.Mezo(f, "Kepek")).Cast<object>().Count(k => k != null));
                Assert.False(((Control)Jatekok.Mezo(f, "groupBox_mod")).Enabled);

                Jatekok.Gomb(f, "button_newgame_Click");
                // One race with one year leaves nothing to ask and must be refused. The next
                // filter asks for 7 questions from the 6 Tour de France photos.
                Szuro(f, 1, 2005, 2005);
                List<string> uzenetek = Jatekok.Uzenetek(() => Jatekok.Gomb(f, "button_sz_indit_Click"));
                Szuro(f, 1, 2005, 2006, 7);
                uzenetek.AddRange(Jatekok.Uzenetek(() => Jatekok.Gomb(f, "button_sz_indit_Click")));
                Assert.Equal(2, uzenetek.Count);
                Assert.StartsWith("Hiba: A kiválasztott kategóriák csak egy évszámot és egy versenyt tartalmaznak!", uzenetek[0]);
                Assert.StartsWith("Hiba: A kiválasztott kategóriák nem tartalmaznak elegendő kérdést, a program csak 6 darab kérdésből tud választani!", uzenetek[1]);
                Assert.Equal(0, Jatekok.Mezo(f, "status"));
                // A refused start leaves status at 0 and groupBox_mod enabled, while a real start
                // disables it.
                Assert.True(((Control)Jatekok.Mezo(f, "groupBox_mod")).Enabled);
            }
        }

        [Fact]
        public void MarkingScoresRightHalfRightAndWrong()
        {
            using (Form f = Jatekok.Indit("kviz"))
            {
                Jatekok.Gomb(f, "button_sz_indit_Click");
                // With the placeholder in either combo, the mark is not judged. Status stays 1,
                // and sorszam moves only with Valasz.
                Megjelol(f, 0, 0);
                Megjelol(f, Helyes(f)[0], 0);
                Assert.Equal(1, Jatekok.Mezo(f, "status"));

                int[] h = Helyes(f);
                Valasz(f, h[0], h[1]);
                Assert.Equal(1, Jatekok.Mezo(f, "sorszam"));
                // Judging resets the race combo to its placeholder for the next photo.
                Assert.Equal(0, Combo(f, "comboBox_v_verseny").SelectedIndex);
                h = Helyes(f);
                // With real indices 1 and 2, three minus one gives the other: 2005 at 1 becomes
                // 2006 at 2. The right race with the wrong year counts as half right, and so does
                // the reverse. Both wrong counts as wrong.
                Valasz(f, h[0], 3 - h[1]);
                h = Helyes(f);
                Valasz(f, 3 - h[0], h[1]);
                h = Helyes(f);
                Valasz(f, 3 - h[0], 3 - h[1]);
                h = Helyes(f);
                Valasz(f, h[0], h[1]);
                h = Helyes(f);
                // The rounds so far were right, half, half, wrong and right. This sixth right
                // answer gives 3 right, 2 half and 1 wrong.
                Assert.Equal(new[] { "Játék vége: Helyes válaszok száma: 3.\nFélig helyes válaszok száma: 2.\nRossz válaszok száma: 1." },
                    Jatekok.Uzenetek(() => Valasz(f, h[0], h[1])));
                Assert.Equal(0, Jatekok.Mezo(f, "status"));
            }
        }

        [Fact]
        public void OneRaceOrOneYearAsksOnlyTheOther()
        {
            using (Form f = Jatekok.Indit("kviz"))
            {
                Szuro(f, 1, 2005, 2006);
                Jatekok.Gomb(f, "button_sz_indit_Click");
                // Only one race is in play, so its combo has no placeholder and index 0 is that
                // race.
                Assert.Equal(new object[] { "Tour de France" }, Combo(f, "comboBox_v_verseny").Items.Cast<object>());
                // The year is still at placeholder 0, so nothing is judged.
                Megjelol(f, 0, 0);
                Assert.Equal(1, Jatekok.Mezo(f, "status"));
                for (int i = 0; i < 5; i++)
                    Valasz(f, 0, Helyes(f)[1]);
                // Only the year can be wrong here, so the message has no half-right line.
                Assert.Equal(new[] { "Játék vége: Helyes válaszok száma: 5.\nRossz válaszok száma: 1." },
                    Jatekok.Uzenetek(() => Valasz(f, 0, 3 - Helyes(f)[1])));

                Jatekok.Gomb(f, "button_newgame_Click");
                // Race 0 keeps both races, and one year leaves only "2006" listed. The year index
                // is therefore 0, and three minus Helyes(f)[0] picks the wrong race.
                Szuro(f, 0, 2006, 2006);
                Jatekok.Gomb(f, "button_sz_indit_Click");
                Assert.Equal(new object[] { "2006" }, Combo(f, "comboBox_v_evszam").Items.Cast<object>());
                for (int i = 0; i < 5; i++)
                    Valasz(f, 3 - Helyes(f)[0], 0);
                Assert.Equal(new[] { "Játék vége: Helyes válaszok száma: 1.\nRossz válaszok száma: 5." },
                    Jatekok.Uzenetek(() => Valasz(f, Helyes(f)[0], 0)));
            }
        }

        [Fact]
        public void ButtonsWaitWhileAnAnswerFlashes()
        {
            using (Form f = Jatekok.Indit("kviz"))
            {
                Jatekok.Gomb(f, "button_sz_indit_Click");
                int[] h = Helyes(f);
                Megjelol(f, h[0], h[1]);
                Jatekok.Kiertekel(f, () => Jatekok.GombokVarnak(f));
                Jatekok.GombokKerdesekKozott(f, "Szabály: A játékosnak különböző, kerékpáros képeket mutat a program.\nMinden képről meg kell mondani, hogy mely évben, azon belül pedig melyik eseményen készült.");
            }
        }
    }
}
