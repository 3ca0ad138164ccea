/*
 * Drives the second quiz form through its private fields and event handlers, using the Jatekok
 * helpers, which take a member name. It checks the info text, how questions are picked and
 * shuffled, how answer clicks are judged, and how the buttons are locked. Each test starts a fresh
 * "kviz2" form and disposes it. A game must be started with button_sz_indit_Click before clicks on
 * the answer panel count.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace cycling.Tests
{
    public class QuizForm2Tests
    {
        /// <summary>
        /// Rows are questions. Columns 0 to 3 hold the shuffled answers, column 4 the question text
        /// and column 5 the right answer, as the start test checks.
        /// </summary>
        static string[,] Aktualis(Form f) { return (string[,])Jatekok.Mezo(f, "Aktualis"); }

        static void Katt(Form f, int y)
        {
            Jatekok.Hiv(f, "panel_kerdes_MouseClick", f, new MouseEventArgs(MouseButtons.Left, 1, 150, y, 0));
        }

        // The row (A to D) of the current question's right answer, or of a wrong one.
        static int Sor(Form f, bool helyes)
        {
            int s = (int)Jatekok.Mezo(f, "sorszam");
            // Compares each answer column with column 5. If the right answer sits in column 2,
            // true gives 2 and false gives 0, the first column that differs.
            return Enumerable.Range(0, 4).First(i => (Aktualis(f)[s, i] == Aktualis(f)[s, 5]) == helyes);
        }

        // Clicks the row, then runs the pause and the 16 flashes that judge it.
        static void Valasz(Form f, int sor)
        {
            // Rows are 30 pixels tall from y 300, so this hits a row's middle: row 2 gives 375.
            Katt(f, 300 + sor * 30 + 15);
            Jatekok.Kiertekel(f);
        }

        [Fact]
        public void InfoListsCategoriesAndQuestions()
        {
            using (Form f = Jatekok.Indit("kviz2"))
                Assert.Equal(new[] { "Információ: A játék számára összesen 2 kategória, ezen belül pedig 12 darab kérdés áll rendelkezésre.\n\nNagy körversenyek: 6 db\nVersenyek és szakágak: 6 db" },
                    Jatekok.Uzenetek(() => Jatekok.Gomb(f, "button_sz_info_Click")));
        }

        [Fact]
        public void StartPicksQuestionsWithTheirOwnShuffledAnswers()
        {
            using (Form f = Jatekok.Indit("kviz2"))
            {
                Jatekok.Gomb(f, "button_sz_indit_Click");
                string[][,] kerdesek = (string[][,])Jatekok.Mezo(f, "Kerdesek");
                int[,] melyik = (int[,])Jatekok.Mezo(f, "Aktualis2");
                string[,] a = Aktualis(f);
                for (int i = 0; i < 20; i++)
                {
                    string[,] k = kerdesek[melyik[i, 0]];
                    int j = melyik[i, 1];
                    Assert.Equal(k[j, 0], a[i, 4]);
                    Assert.Equal(k[j, 1], a[i, 5]);
                    Assert.Equal(new[] { k[j, 1], k[j, 2], k[j, 3], k[j, 4] }.OrderBy(s => s), Enumerable.Range(0, 4).Select(x => a[i, x]).OrderBy(s => s));
                }
                // Category times 100 plus index packs each pair into one number, so 12 distinct
                // values mean the first 12 picks never repeat a question.
                Assert.Equal(12, Enumerable.Range(0, 12).Select(i => melyik[i, 0] * 100 + melyik[i, 1]).Distinct().Count());
                // The right answer's column must vary across the 20 rows, which shows the answers
                // were shuffled.
                Assert.True(Enumerable.Range(0, 20).Select(i => Enumerable.Range(0, 4).First(x => a[i, x] == a[i, 5])).Distinct().Count() > 1);
            }
        }

        [Fact]
        public void ClickOnAnAnswerRowIsJudged()
        {
            using (Form f = Jatekok.Indit("kviz2"))
            {
                Jatekok.Gomb(f, "button_sz_indit_Click");
                // A click at 100 is above the rows, and one at 330 is the boundary between rows 0
                // and 1. Neither may be judged, because the counts below assume that only the
                // Valasz calls answered.
                Katt(f, 100);
                Katt(f, 330);
                Assert.Equal(1, Jatekok.Mezo(f, "status"));

                Valasz(f, Sor(f, true));
                Assert.Equal(1, Jatekok.Mezo(f, "helyes"));
                Valasz(f, Sor(f, false));
                Assert.Equal(1, Jatekok.Mezo(f, "helytelen"));
                Assert.Equal(2, Jatekok.Mezo(f, "sorszam"));
                for (int i = 0; i < 3; i++)
                    Valasz(f, Sor(f, true));
                // One wrong and five right answers end the six-question game and reset status to
                // 0.
                Assert.Equal(new[] { "Játék vége: Helyes válaszok száma: 5.\nRossz válaszok száma: 1." },
                    Jatekok.Uzenetek(() => Valasz(f, Sor(f, true))));
                Assert.Equal(0, Jatekok.Mezo(f, "status"));
            }
        }

        [Fact]
        public void ButtonsWaitWhileAnAnswerFlashes()
        {
            using (Form f = Jatekok.Indit("kviz2"))
            {
                Jatekok.Gomb(f, "button_sz_indit_Click");
                // 315 is the middle of row 0.
                Katt(f, 315);
                Jatekok.Kiertekel(f, () => Jatekok.GombokVarnak(f));
                Jatekok.GombokKerdesekKozott(f, "Szabály: A játékosnak különböző, kerékpáros kvízkérdéseket teszt fel a program.");
            }
        }
    }
}
