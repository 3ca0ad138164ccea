/*
 * A Windows Forms memory card game for one player or for two players taking turns, with the board
 * drawn by hand on a panel. On load it reads an ini file that lists card-back images and image
 * sets, each set described by its own text file of image names and captions; any read failure
 * shows a message and closes the form. Random deals twenty cards as ten pairs from the chosen set
 * into Mezok, while Felforditva holds the state of each field. Mouse clicks on the board turn
 * cards, compare pairs, update scores and turn, and repaint, and the paint handlers only read this
 * shared state. Changing the image set deals a new board, while changing the back or the caption
 * checkbox only repaints.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Text;

namespace cycling
{
    public class memory : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button_exit;
        private System.Windows.Forms.Button button_newgame;
        private System.Windows.Forms.Button button_szabaly;
        private System.Windows.Forms.ComboBox comboBox_kep;
        private System.Windows.Forms.GroupBox groupBox_kep;
        private System.Windows.Forms.Panel panel_eredm;
        private System.Windows.Forms.Panel panel_kov;
        private System.Windows.Forms.Panel panel_hatter;
        private System.Windows.Forms.CheckBox checkBox_info;
        private System.Windows.Forms.ComboBox comboBox_hatter;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Kepek[set][n] is image n of an image set and Nevek[set][n] is its caption; both are read
        /// in the same order from the set's text file, so one index names both.
        /// </summary>
        private Image[][] Kepek;
        private string[][] Nevek;
        /// <summary>
        /// Card back images, indexed like the items of comboBox_hatter.
        /// </summary>
        private Image[] Hatterek;
        /// <summary>
        /// One value per image set; any nonzero value puts a light gray fill behind face-up images
        /// that do not fill the cell.
        /// </summary>
        private int[] Hatterszin;
        /// <summary>
        /// Shuffled order of all image indices of the current set; its first ten entries become the
        /// pairs.
        /// </summary>
        private int[] Aktualis;
        private int[] Felforditva;
        /// <summary>
        /// The image index shown by each of the 20 fields, row by row with five per row; after a
        /// deal every value in it occurs exactly twice.
        /// </summary>
        private int[] Mezok;
        /// <summary>
        /// [set,0] is the width and [set,1] the height of the set's images as stated in the ini;
        /// exactly 120 by 180 means an image fills a whole cell.
        /// </summary>
        private int[,] KepSize;
        /// <summary>
        /// True when the next turned card is the first of an attempt; each accepted click flips it.
        /// </summary>
        private bool kezdet;
        /// <summary>
        /// The field turned by the latest click and the one before it; on the second card of an
        /// attempt they hold the pair to compare.
        /// </summary>
        private int index, elozo;
        private Font font1, font2, font3;
        /// <summary>
        /// Pairs found by red and by blue, while piros_jon is true when red is to move.
        /// </summary>
        private int pont1, pont2;
        private bool multiplayer;
        private bool piros_jon;
        private SolidBrush br1, br2, br3, br4;
        private Rectangle[,] displayRectangles;
        private StringFormat format;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 601 by 721 board panel holds four rows of five 120 by 180 cells (5 × 120 = 600, 4 ×
        /// 180 = 720) plus a one pixel margin, and the buttons, set choosers and two score panels
        /// sit in a column to its right.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_szabaly = new System.Windows.Forms.Button();
            this.button_exit = new System.Windows.Forms.Button();
            this.button_newgame = new System.Windows.Forms.Button();
            this.comboBox_kep = new System.Windows.Forms.ComboBox();
            this.groupBox_kep = new System.Windows.Forms.GroupBox();
            this.comboBox_hatter = new System.Windows.Forms.ComboBox();
            this.checkBox_info = new System.Windows.Forms.CheckBox();
            this.panel_eredm = new System.Windows.Forms.Panel();
            this.panel_kov = new System.Windows.Forms.Panel();
            this.panel_hatter = new System.Windows.Forms.Panel();
            this.groupBox_kep.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_szabaly
            // 
            this.button_szabaly.BackColor = System.Drawing.Color.LightGray;
            this.button_szabaly.Location = new System.Drawing.Point(610, 45);
            this.button_szabaly.Name = "button_szabaly";
            this.button_szabaly.Size = new System.Drawing.Size(160, 35);
            this.button_szabaly.TabIndex = 2;
            this.button_szabaly.Text = "Szabály";
            this.button_szabaly.UseVisualStyleBackColor = false;
            this.button_szabaly.Click += new System.EventHandler(this.button_szabaly_Click);
            // 
            // button_exit
            // 
            this.button_exit.BackColor = System.Drawing.Color.LightGray;
            this.button_exit.Location = new System.Drawing.Point(610, 85);
            this.button_exit.Name = "button_exit";
            this.button_exit.Size = new System.Drawing.Size(160, 35);
            this.button_exit.TabIndex = 3;
            this.button_exit.Text = "Kilépés";
            this.button_exit.UseVisualStyleBackColor = false;
            this.button_exit.Click += new System.EventHandler(this.button_exit_Click);
            // 
            // button_newgame
            // 
            this.button_newgame.BackColor = System.Drawing.Color.LightGray;
            this.button_newgame.Location = new System.Drawing.Point(610, 5);
            this.button_newgame.Name = "button_newgame";
            this.button_newgame.Size = new System.Drawing.Size(160, 35);
            this.button_newgame.TabIndex = 1;
            this.button_newgame.Text = "Új játék";
            this.button_newgame.UseVisualStyleBackColor = false;
            this.button_newgame.Click += new System.EventHandler(this.button_newgame_Click);
            // 
            // comboBox_kep
            // 
            this.comboBox_kep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_kep.FormattingEnabled = true;
            this.comboBox_kep.Location = new System.Drawing.Point(5, 20);
            this.comboBox_kep.MaxDropDownItems = 15;
            this.comboBox_kep.Name = "comboBox_kep";
            this.comboBox_kep.Size = new System.Drawing.Size(150, 21);
            this.comboBox_kep.TabIndex = 4;
            this.comboBox_kep.SelectedIndexChanged += new System.EventHandler(this.comboBox_kep_SelectedIndexChanged);
            // 
            // groupBox_kep
            // 
            this.groupBox_kep.Controls.Add(this.comboBox_hatter);
            this.groupBox_kep.Controls.Add(this.checkBox_info);
            this.groupBox_kep.Controls.Add(this.comboBox_kep);
            this.groupBox_kep.ForeColor = System.Drawing.Color.Black;
            this.groupBox_kep.Location = new System.Drawing.Point(610, 125);
            this.groupBox_kep.Name = "groupBox_kep";
            this.groupBox_kep.Size = new System.Drawing.Size(160, 100);
            this.groupBox_kep.TabIndex = 24;
            this.groupBox_kep.TabStop = false;
            this.groupBox_kep.Text = "Képek / Hátlapok";
            // 
            // comboBox_hatter
            // 
            this.comboBox_hatter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_hatter.FormattingEnabled = true;
            this.comboBox_hatter.Location = new System.Drawing.Point(5, 50);
            this.comboBox_hatter.MaxDropDownItems = 15;
            this.comboBox_hatter.Name = "comboBox_hatter";
            this.comboBox_hatter.Size = new System.Drawing.Size(150, 21);
            this.comboBox_hatter.TabIndex = 6;
            this.comboBox_hatter.SelectedIndexChanged += new System.EventHandler(this.comboBox_hatter_SelectedIndexChanged);
            // 
            // checkBox_info
            // 
            this.checkBox_info.BackColor = System.Drawing.Color.Transparent;
            this.checkBox_info.Checked = true;
            this.checkBox_info.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_info.Location = new System.Drawing.Point(5, 75);
            this.checkBox_info.Name = "checkBox_info";
            this.checkBox_info.Size = new System.Drawing.Size(150, 20);
            this.checkBox_info.TabIndex = 5;
            this.checkBox_info.Text = "Információk megjelenítése";
            this.checkBox_info.UseVisualStyleBackColor = false;
            this.checkBox_info.CheckedChanged += new System.EventHandler(this.checkBox_info_CheckedChanged);
            // 
            // panel_eredm
            // 
            this.panel_eredm.BackColor = System.Drawing.Color.Silver;
            this.panel_eredm.Location = new System.Drawing.Point(610, 270);
            this.panel_eredm.Name = "panel_eredm";
            this.panel_eredm.Size = new System.Drawing.Size(160, 105);
            this.panel_eredm.TabIndex = 23;
            this.panel_eredm.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_eredm_Paint);
            // 
            // panel_kov
            // 
            this.panel_kov.BackColor = System.Drawing.Color.Silver;
            this.panel_kov.Location = new System.Drawing.Point(610, 230);
            this.panel_kov.Name = "panel_kov";
            this.panel_kov.Size = new System.Drawing.Size(160, 35);
            this.panel_kov.TabIndex = 22;
            this.panel_kov.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_kov_Paint);
            // 
            // panel_hatter
            // 
            this.panel_hatter.BackColor = System.Drawing.Color.White;
            this.panel_hatter.Location = new System.Drawing.Point(5, 5);
            this.panel_hatter.Name = "panel_hatter";
            this.panel_hatter.Size = new System.Drawing.Size(601, 721);
            this.panel_hatter.TabIndex = 21;
            this.panel_hatter.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_hatter_Paint);
            this.panel_hatter.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel_hatter_MouseClick);
            // 
            // memory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Khaki;
            this.ClientSize = new System.Drawing.Size(774, 733);
            this.ControlBox = false;
            this.Controls.Add(this.panel_hatter);
            this.Controls.Add(this.panel_eredm);
            this.Controls.Add(this.panel_kov);
            this.Controls.Add(this.groupBox_kep);
            this.Controls.Add(this.button_szabaly);
            this.Controls.Add(this.button_exit);
            this.Controls.Add(this.button_newgame);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "memory";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Memória játék";
            this.Load += new System.EventHandler(this.memory_Load);
            this.groupBox_kep.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The mode is only stored here; Load reads it to hide the turn and score panels in solo
        /// play.
        /// </summary>
        public memory(bool _multiplayer) //konstruktor
        {
            InitializeComponent();
            SetPanelStyle(panel_hatter);
            SetPanelStyle(panel_kov);
            SetPanelStyle(panel_eredm);
            multiplayer = _multiplayer;
        } //public memory(bool _multiplayer) //konstruktor vége

        private static void SetPanelStyle(Control control)
        {
            // Control.SetStyle is protected, so it is called through reflection to turn on double
            // buffering and full user painting on plain panels, which the board needs because it
            // repaints synchronously on every click.
            MethodInfo setStyle = typeof(Control).GetMethod("SetStyle", BindingFlags.NonPublic | BindingFlags.Instance);
            setStyle.Invoke(control, new object[] { ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true });
        }

        /// <summary>
        /// Deals a new board: it shuffles all image indices of the chosen set, takes the first ten,
        /// places each twice and shuffles the twenty fields, then resets the state for a fresh
        /// game. It does not repaint and leaves piros_jon as it was, so callers refresh the panels.
        /// </summary>
        private void Random()
        {
            Random rn = new Random();
            int i, j, t;
            Aktualis = new int[Kepek[comboBox_kep.SelectedIndex].Length];
            int length = Aktualis.Length;
            for (i = 0; i < length; i++) Aktualis[i] = i;
            // The shuffle does 499 swaps of two different positions; the inner loop redraws j
            // until it differs from i, which needs at least two entries, and Load demands ten.
            uint ucount = 499;
            do
            {
                i = rn.Next() % length;
                do
                {
                    j = rn.Next() % length;
                } while (i == j);
                t = Aktualis[i];
                Aktualis[i] = Aktualis[j];
                Aktualis[j] = t;
                ucount--;
            } while (ucount > 0);

            for (i = 0; i < 20; i++)
            {
                // Every field starts face down. 0 is face down, 3 is turned in the current
                // attempt, and 1 or 2 is a pair found by the red or blue player (solo play passes
                // the turn as well, and draws both alike).
                Felforditva[i] = 0;
            }

            //a játékban 20 lap lesz, ezért a kevert képlista első 10 elemét duplikálom
            for (i = 0; i < 10; i++)
            {
                // Example: if the shuffled list starts 7, 2, 9, fields 0 and 10 get image 7 and
                // fields 1 and 11 get image 2, giving ten pairs before the second shuffle.
                Mezok[i] = Aktualis[i];
                Mezok[i + 10] = Mezok[i];
            };

            //végezetül a 20 elemű Mezok tömböt kell keverni
            uint ucount2 = 499;
            do
            {
                i = rn.Next() % 20;
                do
                {
                    j = rn.Next() % 20;
                } while (i == j);
                t = Mezok[i];
                Mezok[i] = Mezok[j];
                Mezok[j] = t;
                ucount2--;
            } while (ucount2 > 0);

            // The first click of the new game starts an attempt, and the image set can be changed
            // again until a card is turned.
            kezdet = true;
            groupBox_kep.Enabled = true;
            pont1 = 0;
            pont2 = 0;
        }

        private void memory_Load(object sender, System.EventArgs e)
        {
            System.IO.StreamReader file = null, file2 = null;
            try
            {
                Felforditva = new int[20];
                Mezok = new int[20];
                // Paths are relative to the working directory. The ini is read as code page 1250
                // in a fixed line order: an unused line, the number of backs, then a file name and
                // a display name per back; then the number of sets and, per set, an unused line,
                // the gray flag, the extension, width, height, folder name and display name.
                file = new System.IO.StreamReader("memoria/memoria.ini", Encoding.GetEncoding(1250));
                int i, k;
                file.ReadLine();
                k = Convert.ToInt16(file.ReadLine());
                Hatterek = new Image[k];
                for (i = 0; i < k; i++)
                {
                    Hatterek[i] = Image.FromFile("memoria/hatter/" + file.ReadLine());
                    comboBox_hatter.Items.Add(file.ReadLine());
                }

                k = Convert.ToInt16(file.ReadLine());
                Kepek = new Image[k][];
                Nevek = new string[k][];
                KepSize = new int[k, 2];
                Hatterszin = new int[k];

                int ex, db;
                string kep_nev;

                for (i = 0; i < k; i++)
                {
                    file.ReadLine();
                    Hatterszin[i] = Convert.ToInt16(file.ReadLine());
                    string kiterjesztes = file.ReadLine();
                    KepSize[i, 0] = Convert.ToInt16(file.ReadLine());
                    KepSize[i, 1] = Convert.ToInt16(file.ReadLine());
                    kep_nev = file.ReadLine();
                    comboBox_kep.Items.Add(file.ReadLine());

                    // Each set folder holds a text file named after the folder: an unused line,
                    // the image count, then for each image a file name without extension followed
                    // by its caption.
                    file2 = new System.IO.StreamReader("memoria/" + kep_nev + "/" + kep_nev + ".txt", Encoding.GetEncoding(1250));
                    file2.ReadLine();
                    db = Convert.ToInt16(file2.ReadLine());
                    Kepek[i] = new Image[db];
                    Nevek[i] = new string[db];
                    try
                    {
                        for (ex = 0; ex < db; ex++)
                        {
                            Kepek[i][ex] = Image.FromFile(@"memoria/" + kep_nev + "/" + file2.ReadLine() + "." + kiterjesztes);
                            Nevek[i][ex] = file2.ReadLine();
                        }
                    }
                    catch (Exception)
                    {
                        // A failed image load closes the form.
                        MessageBox.Show("Hiányzó kép(ek)!", "HIBA");
                        this.Close();
                    }
                    file2.Close();
                    // The twenty cards need ten different images from every set.
                    if (db < 10)
                        throw new Exception();
                }
                file.Close();

                // Setting the index raises SelectedIndexChanged, so that handler deals a board
                // here as well, before Random runs again at the end of the load.
                comboBox_kep.SelectedIndex = 0;
                comboBox_hatter.SelectedIndex = 0;

                if (!multiplayer)
                {
                    panel_kov.Visible = false;
                    panel_eredm.Visible = false;
                }

                br1 = new SolidBrush(Color.FromArgb(150, Color.Red));
                br2 = new SolidBrush(Color.FromArgb(150, Color.Blue));
                br3 = new SolidBrush(Color.FromArgb(150, Color.Green));
                br4 = new SolidBrush(Color.FromArgb(140, Color.White));

                // Rows 0 to 19 hold, per field, the full cell, the bottom 40 pixel caption strip
                // and that strip inset 5 pixels a side for the text; row 20 holds the red and blue
                // score boxes of panel_eredm. Example: field 7 is row 1, column 2, so its cell
                // starts at x 240, y 180 and its strip at y 320.
                displayRectangles = new Rectangle[21, 3]; //20 mezők és pont terület rect-jei
                for (i = 0; i < 20; i++)
                {
                    int fel = i / 5;
                    int y = fel * 180;
                    int x = (i - fel * 5) * 120;

                    displayRectangles[i, 0] = new Rectangle(x, y, 120, 180);

                    int szegely = y + 140;
                    displayRectangles[i, 1] = new Rectangle(x, szegely, 120, 40);
                    displayRectangles[i, 2] = new Rectangle(x + 5, szegely, 110, 40);
                }
                displayRectangles[20, 0] = new Rectangle(60, 30, 46, 26);
                displayRectangles[20, 1] = new Rectangle(60, 65, 46, 26);

                format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                font1 = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point);
                font2 = new Font("Courier New", 9.25F, FontStyle.Bold, GraphicsUnit.Point);
                font3 = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);

                // Random does not reset this, so a new game starts with whoever was to move.
                piros_jon = true;

                Random();
            }
            catch (Exception)
            {
                // Any parse or file error lands here and closes the form, including the exception
                // thrown for a set with fewer than ten images.
                MessageBox.Show("Ellenőrizze az ini fájl (memoria.ini) és a benne megadott képek meglétét a 'memoria' mappában!", "HIBA");
                this.Close();
            }
            finally
            {
                // The readers are closed on every path, also when reading fails midway.
                if (file != null)
                    file.Close();
                if (file2 != null)
                    file2.Close();
            }
        } //memory_Load vége

        /// <summary>
        /// Deals again and re-enables the board, which the end of a game disables.
        /// </summary>
        private void button_newgame_Click(object sender, System.EventArgs e)
        {
            Random();
            panel_hatter.Refresh();
            panel_eredm.Refresh();
            panel_hatter.Enabled = true;
        }

        private void button_szabaly_Click(object sender, System.EventArgs e)
        {
            if (!multiplayer)
                MessageBox.Show("Az arccal lefelé fordított kártyák előlapja kettesével megegyezik. " +
                    "A játékos rákattint kettőre, melyek megfordulnak, s ha egyformák, " +
                    "akkor felfordulva maradnak.\nA játék célja megtalálni az összes párt.", "Szabály");
            else
                MessageBox.Show("Az arccal lefelé fordított kártyák előlapja kettesével megegyezik. " +
                    "A két játékos felváltva rákattint kettőre, melyek megfordulnak, s ha egyformák, " +
                    "akkor felfordulva maradnak. Pár megtalálásakor újra az előző játékos következik.\n" +
                    "A játék célja az ellenfélnél több párt megtalálni.", "Szabály");
        }

        private void button_exit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A new image set needs a new deal, because the old image indices may not exist in the new
        /// set.
        /// </summary>
        private void comboBox_kep_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Random();
            panel_hatter.Refresh();
        }

        /// <summary>
        /// Only the back image changes, so the game state stays.
        /// </summary>
        private void comboBox_hatter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            panel_hatter.Refresh();
        }

        /// <summary>
        /// Shows a red or blue box for the player to move, drawn with the same translucent brushes
        /// that mark that player's pairs.
        /// </summary>
        private void panel_kov_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawString("Következik:", font1, Brushes.Black, 10F, 11F);
            if (piros_jon)
                e.Graphics.FillRectangle(br1, 75, 5, 36, 24);
            else
                e.Graphics.FillRectangle(br2, 75, 5, 36, 24);
        }

        private void panel_eredm_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawString("Pontszám:", font1, Brushes.Black, 10F, 11F);

            e.Graphics.FillRectangle(br1, displayRectangles[20, 0]);
            e.Graphics.DrawString(pont1.ToString(), font2, Brushes.Black, displayRectangles[20, 0], format);

            e.Graphics.FillRectangle(br2, displayRectangles[20, 1]);
            e.Graphics.DrawString(pont2.ToString(), font2, Brushes.Black, displayRectangles[20, 1], format);
        }

        /// <summary>
        /// Draws all twenty fields from Felforditva: face-down fields show the chosen back
        /// stretched to the cell, and face-up ones show the image, the optional caption and, for
        /// found pairs, a colored overlay; every cell gets a black border.
        /// </summary>
        private void panel_hatter_Paint(object sender, PaintEventArgs e)
        {
            int i, fel;

            for (i = 0; i < 20; i++)
            {
                if (Felforditva[i] > 0)
                {
                    int x = KepSize[comboBox_kep.SelectedIndex, 0];
                    int y = KepSize[comboBox_kep.SelectedIndex, 1];

                    // Images of exactly 120 by 180 fill the cell, and translucent white covers the
                    // caption strip so the text stays readable.
                    if (x == 120 && y == 180)
                    {
                        e.Graphics.DrawImage(Kepek[comboBox_kep.SelectedIndex][Mezok[i]], displayRectangles[i, 0]);
                        if (checkBox_info.Checked)
                            e.Graphics.FillRectangle(br4, displayRectangles[i, 1]);
                    }
                    else
                    {
                        if (Hatterszin[comboBox_kep.SelectedIndex] != 0)
                            e.Graphics.FillRectangle(Brushes.LightGray, displayRectangles[i, 0]);

                        if (checkBox_info.Checked)
                        {
                            fel = i / 5;
                            // Other images are drawn at the position computed from KepSize,
                            // centered horizontally and within the top 150 pixels to leave room
                            // for the caption. Example: a 100 by 120 image in field 7 lands at x
                            // 240 + 10 = 250, y 180 + 15 = 195.
                            e.Graphics.DrawImage(Kepek[comboBox_kep.SelectedIndex][Mezok[i]], ((i - fel * 5) * 120) + ((120 - x) / 2), ((150 - y) / 2) + fel * 180);
                        }
                        else
                        {
                            fel = i / 5;
                            // Without captions the image is centered in the full 180 pixel height,
                            // so the same image would land at y 180 + 30 = 210.
                            e.Graphics.DrawImage(Kepek[comboBox_kep.SelectedIndex][Mezok[i]], ((i - fel * 5) * 120) + ((120 - x) / 2), ((180 - y) / 2) + fel * 180);
                        }
                    }

                    if (checkBox_info.Checked)
                        e.Graphics.DrawString(Nevek[comboBox_kep.SelectedIndex][Mezok[i]], font3, Brushes.Black, displayRectangles[i, 2], format);

                    // Fields of the current attempt (3) get no overlay; in a two-player game found
                    // pairs are tinted with the color of the player who found them.
                    if (multiplayer)
                    {
                        int k = Felforditva[i];
                        if (k == 1)
                            e.Graphics.FillRectangle(br1, displayRectangles[i, 0]);
                        else if (k == 2)
                            e.Graphics.FillRectangle(br2, displayRectangles[i, 0]);
                    }
                    else
                    {
                        // Solo play tints every found pair green, whichever turn found it.
                        int k = Felforditva[i];
                        if (k == 1 || k == 2)
                            e.Graphics.FillRectangle(br3, displayRectangles[i, 0]);
                    }
                }
                else
                    e.Graphics.DrawImage(Hatterek[comboBox_hatter.SelectedIndex], displayRectangles[i, 0]);

                e.Graphics.DrawRectangle(Pens.Black, displayRectangles[i, 0]);
            }
        }

        /// <summary>
        /// Maps the click to a field and turns it if face down; on the second card of an attempt it
        /// compares the pair, then scores it or turns both back and passes the turn, and finally
        /// checks for the end of the game. Example: a click at (250, 200) is column 2, row 1, field
        /// 7.
        /// </summary>
        private void panel_hatter_MouseClick(object sender, MouseEventArgs e)
        {
            int x = e.X / 120;
            int Y = e.Y / 180;
            int k;

            // Clicks on a cell's left or top border line fall between fields and are ignored; this
            // also drops x 600 and y 720 at the panel's right and bottom edges.
            if ((e.X % 120 == 0) || (e.Y % 180 == 0))
                return;

            // Guards against a field index past the last of the twenty.
            if ((Y * 5) + x >= 20)
                return;

            // Face-up and matched fields ignore clicks, so the first card of an attempt, already
            // set to 3, cannot be picked as its own partner.
            if (Felforditva[(e.Y / 180 * 5) + (e.X / 120)] == 0)
            {
                // Once a card is turned, the image set cannot be switched until the next deal.
                groupBox_kep.Enabled = false;

                elozo = index;
                k = (e.Y / 180 * 5) + (e.X / 120);
                index = k;

                if ((elozo != k) || kezdet)
                {
                    // Refresh paints right away, so the second card shows before the comparison
                    // below.
                    Felforditva[k] = 3;
                    panel_hatter.Refresh();

                    if (!kezdet)
                    {
                        if (Mezok[index] != Mezok[elozo])
                        {
                            // The mismatched pair goes back to 0 in the state, but the board is
                            // not repainted here, so both faces stay on screen until the panel is
                            // next repainted, normally at the next click.
                            Felforditva[index] = 0;
                            Felforditva[elozo] = 0;
                            piros_jon = !piros_jon;
                            panel_kov.Refresh();
                        }
                        else
                        {
                            // A match keeps the turn and marks both fields with the finder's
                            // number, 1 for red and 2 for blue.
                            if (piros_jon)
                            {
                                pont1++;
                                Felforditva[index] = 1;
                                Felforditva[elozo] = 1;
                            }
                            else
                            {
                                pont2++;
                                Felforditva[index] = 2;
                                Felforditva[elozo] = 2;
                            }
                            panel_hatter.Refresh();
                        }
                        panel_eredm.Refresh();
                    }

                    // The scan stops at the first face-down field. The board is complete only when
                    // every field is above 0, and after the last pair all of them are 1 or 2.
                    bool vege = true;
                    for (int i = 0; (i < 20) && (vege == true); i++)
                        if (Felforditva[i] > 0)
                            vege = true;
                        else
                            vege = false;

                    if (vege)
                    {
                        if (!multiplayer)
                            MessageBox.Show("Sikeres megoldás!", "Játék vége");
                        else
                        {
                            if (pont1 > pont2)
                                MessageBox.Show("A 'piros' játékos nyert!", "Játék vége");
                            else if (pont1 < pont2)
                                MessageBox.Show("A 'kék' játékos nyert!", "Játék vége");
                            else
                                MessageBox.Show("Döntetlen!", "Játék vége");
                        }
                        // Disabling the board blocks further clicks until the new game button
                        // re-enables it.
                        panel_hatter.Enabled = false;
                    }
                    // Each accepted card turn alternates between the first and the second card of
                    // an attempt.
                    kezdet = !kezdet;
                } //if (((elozo!=k)...
            } //if (Felforditva[])
        } //private void panel_hatter_MouseClick(...

        private void checkBox_info_CheckedChanged(object sender, System.EventArgs e)
        {
            // Toggling captions changes both the strip and where smaller images are centered, so
            // the whole board is repainted.
            panel_hatter.Refresh();
        }
    }
}
