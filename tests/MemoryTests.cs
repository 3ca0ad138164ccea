/*
 * Drives the memory game through its event handlers and checks the deal, the picture sets, one-
 * and two-player play, the rules texts and the error path for a missing picture. Cards are clicked
 * by computing a point in the middle of a card and passing it to the board's MouseClick handler,
 * and state is read back through the form's named fields, so these tests depend on those field and
 * handler names. Drawing is checked by rendering the board into a bitmap and comparing pixels with
 * a tolerance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace cycling.Tests
{
    public class MemoryTests
    {
        static int[] Mezok(Form f) { return (int[])Jatekok.Mezo(f, "Mezok"); }
        static int[] Felforditva(Form f) { return (int[])Jatekok.Mezo(f, "Felforditva"); }
        static Control Vezerlo(Form f, string nev) { return (Control)Jatekok.Mezo(f, nev); }

        // Clicks the middle of card i, as the board's MouseClick handler receives it.
        static void Katt(Form f, int i)
        {
            // Cards lie in five columns of 120×180 cells; card 7 gives x = 2·120 + 60 = 300 and y
            // = 1·180 + 90 = 270.
            Jatekok.Hiv(f, "panel_hatter_MouseClick", f, new MouseEventArgs(MouseButtons.Left, 1, i % 5 * 120 + 60, i / 5 * 180 + 90, 0));
        }

        // Turns both cards of the pair with image k.
        static void Par(Form f, int k)
        {
            // IndexOf and LastIndexOf give the two positions of image k, since each image appears
            // exactly twice.
            Katt(f, Array.IndexOf(Mezok(f), k));
            Katt(f, Array.LastIndexOf(Mezok(f), k));
        }

        static void FrissOsztas(Form f)
        {
            // A fresh deal: 20 cards, ten images each used twice, none turned.
            Assert.Equal(20, Mezok(f).Length);
            Assert.Equal(10, Mezok(f).Distinct().Count());
            Assert.All(Mezok(f).GroupBy(m => m), g => Assert.Equal(2, g.Count()));
            Assert.All(Felforditva(f), v => Assert.Equal(0, v));
        }

        static Color Kepen(Form f, int x, int y)
        {
            Control panel = Vezerlo(f, "panel_hatter");
            using (Bitmap b = new Bitmap(panel.Width, panel.Height))
            {
                panel.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
                return b.GetPixel(x, y);
            }
        }

        static void Hasonlo(Color vart, Color kapott)
        {
            // The summed channel difference must stay under 30, allowing small colour changes
            // between the source image and the drawn board.
            Assert.True(Math.Abs(vart.R - kapott.R) + Math.Abs(vart.G - kapott.G) + Math.Abs(vart.B - kapott.B) < 30, vart + " ~ " + kapott);
        }

        [Fact]
        public void DealNewGameAndPictureSet()
        {
            using (Form f = Jatekok.Indit("memoria"))
            {
                FrissOsztas(f);
                Katt(f, 0);
                // Turning one card gives it the value 3 and disables the picture-set group.
                Assert.Equal(3, Felforditva(f)[0]);
                Assert.False(Vezerlo(f, "groupBox_kep").Enabled);
                Image[][] kepek = (Image[][])Jatekok.Mezo(f, "Kepek");
                // Pixel (60, 60) of the first set's image for card 0 must appear at the same point
                // on the board.
                Hasonlo(((Bitmap)kepek[0][Mezok(f)[0]]).GetPixel(60, 60), Kepen(f, 60, 60));

                Jatekok.Beallit(f, "pont1", 4);
                Jatekok.Beallit(f, "pont2", 3);
                Vezerlo(f, "panel_hatter").Enabled = false;
                // New game must zero both scores and enable the board and the picture group again.
                Jatekok.Gomb(f, "button_newgame_Click");
                FrissOsztas(f);
                Assert.Equal(0, Jatekok.Mezo(f, "pont1"));
                Assert.Equal(0, Jatekok.Mezo(f, "pont2"));
                Assert.True(Vezerlo(f, "panel_hatter").Enabled);
                Assert.True(Vezerlo(f, "groupBox_kep").Enabled);

                // The second set has smaller images, drawn centred on light gray.
                int[] elozo = (int[])Mezok(f).Clone();
                ((ComboBox)Vezerlo(f, "comboBox_kep")).SelectedIndex = 1;
                FrissOsztas(f);
                Assert.NotEqual(elozo, Mezok(f));
                Katt(f, 0);
                // With card 0 turned, the top-left corner shows the gray background and image
                // pixel (50, 60) lands at board (60, 75), an offset of 10 and 15 pixels.
                Hasonlo(Color.LightGray, Kepen(f, 3, 3));
                Hasonlo(((Bitmap)kepek[1][Mezok(f)[0]]).GetPixel(50, 60), Kepen(f, 60, 75));
            }
        }

        [Fact]
        public void SoloPlayToTheEnd()
        {
            using (Form f = Jatekok.Indit("memoria"))
            {
                int a = Array.IndexOf(Mezok(f), 0), b = Array.IndexOf(Mezok(f), 1);
                // A second click on the same card does not count as the pair's second card;
                // clicking b then misses and both turn back.
                Katt(f, a);
                Katt(f, a);
                Katt(f, b);
                Assert.Equal(0, Felforditva(f)[a]);
                Assert.Equal(0, Felforditva(f)[b]);

                List<string> uzenetek = Jatekok.Uzenetek(() =>
                {
                    Par(f, 0);
                    // Clicking an already matched card must not add a message or end the game
                    // early.
                    Assert.NotEqual(0, Felforditva(f)[a]);
                    Katt(f, a);
                    for (int k = 1; k < 10; k++)
                        Par(f, k);
                });
                // Exactly one end message, every card face up and the board disabled.
                Assert.Equal(new[] { "Játék vége: Sikeres megoldás!" }, uzenetek);
                Assert.All(Felforditva(f), v => Assert.NotEqual(0, v));
                Assert.False(Vezerlo(f, "panel_hatter").Enabled);
            }
        }

        [Fact]
        public void TwoPlayersTurnsScoresAndResult()
        {
            using (Form f = Jatekok.Indit("memoria2"))
            {
                List<string> uzenetek = Jatekok.Uzenetek(() =>
                {
                    for (int k = 0; k < 5; k++)
                        Par(f, k);
                    // A deliberate miss passes the turn, so piros_jon becomes false.
                    Katt(f, Array.IndexOf(Mezok(f), 5));
                    Katt(f, Array.IndexOf(Mezok(f), 6));
                    Assert.False((bool)Jatekok.Mezo(f, "piros_jon"));
                    for (int k = 5; k < 10; k++)
                        Par(f, k);
                });
                Assert.Equal(new[] { "Játék vége: Döntetlen!" }, uzenetek);
                Assert.Equal(5, Jatekok.Mezo(f, "pont1"));
                Assert.Equal(5, Jatekok.Mezo(f, "pont2"));
                // Found cards record their finder: 1 on image 0, found in the first turn, 2 on
                // image 9, found after the turn passed.
                Assert.Equal(1, Felforditva(f)[Array.IndexOf(Mezok(f), 0)]);
                Assert.Equal(2, Felforditva(f)[Array.IndexOf(Mezok(f), 9)]);

                // The next game keeps blue on turn.
                Jatekok.Gomb(f, "button_newgame_Click");
                uzenetek = Jatekok.Uzenetek(() =>
                {
                    for (int k = 0; k < 10; k++)
                        Par(f, k);
                });
                // Blue takes all ten pairs, which pont2 counts.
                Assert.Equal(new[] { "Játék vége: A 'kék' játékos nyert!" }, uzenetek);
                Assert.Equal(10, Jatekok.Mezo(f, "pont2"));
            }
        }

        [Fact]
        public void AMissingCardImageShowsHibaAndCloses()
        {
            // A copy of the data whose ten-image jersey set lacks one of its files.
            string mappa = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string forras = Path.Combine(Jatekok.Adatok, "memoria");
            foreach (string fajl in Directory.GetFiles(forras, "*", SearchOption.AllDirectories))
                if (!fajl.EndsWith("piros.jpg"))
                {
                    // Keeps each file's relative path under a memoria folder in the temporary
                    // copy, which Indit gets as the data root.
                    string cel = Path.Combine(mappa, "memoria" + fajl.Substring(forras.Length));
                    Directory.CreateDirectory(Path.GetDirectoryName(cel));
                    File.Copy(fajl, cel);
                }
            Form f = null;
            // Loading must report the missing picture once and dispose the form.
            Assert.Equal(new[] { "HIBA: Hiányzó kép(ek)!" }, Jatekok.Uzenetek(() => f = Jatekok.Indit("memoria", mappa)));
            Assert.True(f.IsDisposed);
            Directory.Delete(mappa, true);
        }

        [Fact]
        public void RulesDifferAndExitCloses()
        {
            using (Form egy = Jatekok.Indit("memoria"))
            using (Form ket = Jatekok.Indit("memoria2"))
            {
                // Single also asserts that each rules button shows exactly one message.
                string a = Jatekok.Uzenetek(() => Jatekok.Gomb(egy, "button_szabaly_Click")).Single();
                string b = Jatekok.Uzenetek(() => Jatekok.Gomb(ket, "button_szabaly_Click")).Single();
                Assert.StartsWith("Szabály: ", a);
                Assert.Contains("A két játékos felváltva", b);
                Assert.NotEqual(a, b);
                // The exit button must dispose the form.
                Jatekok.Gomb(ket, "button_exit_Click");
                Assert.True(ket.IsDisposed);
            }
        }
    }
}
