/*
 * Runs a multiple-choice quiz: loading reads the topic, categories, logos and question files under
 * the kviz2 folder, and the start button draws 20 random questions with shuffled answers. The
 * panel paints the current question; clicking an answer row shows it orange for a second via
 * timer_jelol, then timer_villog flashes it between orange and green or red for two seconds and
 * scores it. The status field and tickcounter gate every click and button, so nothing is answered,
 * restarted or closed while a result shows. After the chosen number of questions a message reports
 * right and wrong counts.
 */
using System;

namespace cycling
{
    public class QuizForm2 : System.Windows.Forms.Form
    {
        //Required designer variable.
        private System.ComponentModel.IContainer components = null;
        
        public QuizForm2()
        {
            // InitializeComponent must run first because it creates panel_kerdes as a my_panel,
            // which the cast below relies on; the panel then gets double-buffered user painting,
            // so the frequent Refresh calls during the flashing draw from an off-screen buffer.
            InitializeComponent();
            ((my_panel)this.panel_kerdes).SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }

        //Clean up any resources being used.
	protected override void Dispose(bool disposing)
        {
			// components owns both timers, so disposing it also releases them along with the form.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
		
		//Required method for Designer support - do not modify
		//the contents of this method with the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer_jelol = new System.Windows.Forms.Timer(this.components);
			this.timer_villog = new System.Windows.Forms.Timer(this.components);
			this.groupBox_mod = new System.Windows.Forms.GroupBox();
			this.button_sz_info = new System.Windows.Forms.Button();
			this.button_sz_indit = new System.Windows.Forms.Button();
			this.label_sz_darabszam = new System.Windows.Forms.Label();
			this.numericUpDown_sz_darabszam = new System.Windows.Forms.NumericUpDown();
			this.panel_kerdes = new my_panel();
			this.button_szabaly = new System.Windows.Forms.Button();
			this.button_exit = new System.Windows.Forms.Button();
			this.button_newgame = new System.Windows.Forms.Button();
			this.groupBox_mod.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sz_darabszam)).BeginInit();
			this.SuspendLayout();
			// 
			// timer_jelol
			// 
			this.timer_jelol.Interval = 1000;
			this.timer_jelol.Tick += new System.EventHandler(this.timer_jelol_Tick);
			// 
			// timer_villog
			// 
			this.timer_villog.Interval = 125;
			this.timer_villog.Tick += new System.EventHandler(this.timer_villog_Tick);
			// 
			// groupBox_mod
			// 
			this.groupBox_mod.Controls.Add(this.button_sz_info);
			this.groupBox_mod.Controls.Add(this.button_sz_indit);
			this.groupBox_mod.Controls.Add(this.label_sz_darabszam);
			this.groupBox_mod.Controls.Add(this.numericUpDown_sz_darabszam);
			this.groupBox_mod.ForeColor = System.Drawing.Color.Black;
			this.groupBox_mod.Location = new System.Drawing.Point(10, 130);
			this.groupBox_mod.Name = "groupBox_mod";
			this.groupBox_mod.Size = new System.Drawing.Size(165, 125);
			this.groupBox_mod.TabIndex = 4;
			this.groupBox_mod.TabStop = false;
			this.groupBox_mod.Text = "Beállítások";
			// 
			// button_sz_info
			// 
			this.button_sz_info.BackColor = System.Drawing.Color.LightGray;
			this.button_sz_info.Location = new System.Drawing.Point(10, 40);
			this.button_sz_info.Name = "button_sz_info";
			this.button_sz_info.Size = new System.Drawing.Size(145, 35);
			this.button_sz_info.TabIndex = 15;
			this.button_sz_info.Text = "Info ablak";
			this.button_sz_info.UseVisualStyleBackColor = false;
			this.button_sz_info.Click += new System.EventHandler(this.button_sz_info_Click);
			// 
			// button_sz_indit
			// 
			this.button_sz_indit.BackColor = System.Drawing.Color.LightGray;
			this.button_sz_indit.Location = new System.Drawing.Point(10, 80);
			this.button_sz_indit.Name = "button_sz_indit";
			this.button_sz_indit.Size = new System.Drawing.Size(145, 35);
			this.button_sz_indit.TabIndex = 14;
			this.button_sz_indit.Text = "Játék indítása";
			this.button_sz_indit.UseVisualStyleBackColor = false;
			this.button_sz_indit.Click += new System.EventHandler(this.button_sz_indit_Click);
			// 
			// label_sz_darabszam
			// 
			this.label_sz_darabszam.Location = new System.Drawing.Point(10, 15);
			this.label_sz_darabszam.Name = "label_sz_darabszam";
			this.label_sz_darabszam.Size = new System.Drawing.Size(90, 20);
			this.label_sz_darabszam.TabIndex = 7;
			this.label_sz_darabszam.Text = "Kérdések száma:";
			this.label_sz_darabszam.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDown_sz_darabszam
			// 
			this.numericUpDown_sz_darabszam.Location = new System.Drawing.Point(105, 15);
			this.numericUpDown_sz_darabszam.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.numericUpDown_sz_darabszam.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
			this.numericUpDown_sz_darabszam.Name = "numericUpDown_sz_darabszam";
			this.numericUpDown_sz_darabszam.Size = new System.Drawing.Size(50, 20);
			this.numericUpDown_sz_darabszam.TabIndex = 7;
			this.numericUpDown_sz_darabszam.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
			// 
			// panel_kerdes
			// 
			this.panel_kerdes.BackColor = System.Drawing.Color.Khaki;
			this.panel_kerdes.Location = new System.Drawing.Point(180, 5);
			this.panel_kerdes.Name = "panel_kerdes";
			this.panel_kerdes.Size = new System.Drawing.Size(311, 421);
			this.panel_kerdes.TabIndex = 6;
			this.panel_kerdes.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_kerdes_Paint);
			this.panel_kerdes.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel_kerdes_MouseClick);
			// 
			// button_szabaly
			// 
			this.button_szabaly.BackColor = System.Drawing.Color.LightGray;
			this.button_szabaly.Location = new System.Drawing.Point(10, 45);
			this.button_szabaly.Name = "button_szabaly";
			this.button_szabaly.Size = new System.Drawing.Size(165, 35);
			this.button_szabaly.TabIndex = 9;
			this.button_szabaly.Text = "Szabály";
			this.button_szabaly.UseVisualStyleBackColor = false;
			this.button_szabaly.Click += new System.EventHandler(this.button_szabaly_Click);
			// 
			// button_exit
			// 
			this.button_exit.BackColor = System.Drawing.Color.LightGray;
			this.button_exit.Location = new System.Drawing.Point(10, 85);
			this.button_exit.Name = "button_exit";
			this.button_exit.Size = new System.Drawing.Size(165, 35);
			this.button_exit.TabIndex = 10;
			this.button_exit.Text = "Kilépés";
			this.button_exit.UseVisualStyleBackColor = false;
			this.button_exit.Click += new System.EventHandler(this.button_exit_Click);
			// 
			// button_newgame
			// 
			this.button_newgame.BackColor = System.Drawing.Color.LightGray;
			this.button_newgame.Location = new System.Drawing.Point(10, 5);
			this.button_newgame.Name = "button_newgame";
			this.button_newgame.Size = new System.Drawing.Size(165, 35);
			this.button_newgame.TabIndex = 8;
			this.button_newgame.Text = "Új játék";
			this.button_newgame.UseVisualStyleBackColor = false;
			this.button_newgame.Click += new System.EventHandler(this.button_newgame_Click);
			// 
			// QuizForm2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Khaki;
			this.ClientSize = new System.Drawing.Size(499, 431);
			this.ControlBox = false;
			this.Controls.Add(this.button_szabaly);
			this.Controls.Add(this.button_exit);
			this.Controls.Add(this.button_newgame);
			this.Controls.Add(this.panel_kerdes);
			this.Controls.Add(this.groupBox_mod);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "QuizForm2";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Szöveges kvízjáték";
			this.Load += new System.EventHandler(this.kviz2_Load);
			this.groupBox_mod.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sz_darabszam)).EndInit();
			this.ResumeLayout(false);
		}
		
		#endregion

		/// <summary>
		/// Fires once, a second after an answer is clicked, to end the plain orange highlight; its
		/// handler stops it.
		/// </summary>
		private System.Windows.Forms.Timer timer_jelol;
		/// <summary>
		/// Ticks every 125 ms while the result flashes; 16 ticks make up the two-second display.
		/// </summary>
		private System.Windows.Forms.Timer timer_villog;
		private System.Windows.Forms.GroupBox groupBox_mod;
		private System.Windows.Forms.Panel panel_kerdes;
		private System.Windows.Forms.Label label_sz_darabszam;
		/// <summary>
		/// Sets how many of the 20 drawn questions are asked, from 6 to 20; it is read after every
		/// answer and cannot change mid-game because its group box is disabled.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDown_sz_darabszam;
		private System.Windows.Forms.Button button_szabaly;
		private System.Windows.Forms.Button button_exit;
		private System.Windows.Forms.Button button_newgame;
		private System.Windows.Forms.Button button_sz_indit;
		private System.Windows.Forms.Button button_sz_info;

        /// <summary>
        /// One table per category, one row per question, five columns in file order: question text,
        /// correct answer, then three other answers.
        /// </summary>
        string[][,] Kerdesek;
        /// <summary>
        /// The 20 drawn questions: columns 0–3 hold the shuffled answers, 4 the question text and 5
        /// a copy of the correct answer, against which the chosen row's text is compared.
        /// </summary>
        string[,] Aktualis;
        /// <summary>
        /// Category and question index of each drawn slot; used to reject repeats and to pick the
        /// logo and category name when painting.
        /// </summary>
        int[,] Aktualis2;
        /// <summary>
        /// sorszam is the zero-based index of the question on screen.
        /// </summary>
        Int32 kategoriadb, sorszam;
        /// <summary>
        /// Column 0 holds the question file name and column 1 the display name; the extra last row
        /// keeps the text list of all categories for the info box.
        /// </summary>
        string[,] kategoriak;  //A kategoriak neve tomb
        /// <summary>
        /// The extra last element holds the total question count.
        /// </summary>
        int[] kategoriak2; //Az egyes kategoriak db-ok i.e.ennyi elemu tombok
        int helyes, helytelen;
        /// <summary>
        /// True while the chosen row should be painted orange; timer_villog toggles it to make the
        /// flashing.
        /// </summary>
        bool jelolve;
        System.Drawing.StringFormat format, format2;
        /// <summary>
        /// Counts timer_villog ticks and is nonzero only while a result flashes; every click and
        /// button handler refuses to act then.
        /// </summary>
        Int32 tickcounter;
        System.Drawing.Image[] hatterek;
        Int32 status; //status=0 nincs jatek, status=1 kerdesek vannak, status=2 valasz felvillanasa, status=3 feketedesek
        /// <summary>
        /// Row 0–3 of the answer last clicked.
        /// </summary>
        Int32 valaszidx;
        System.Drawing.Image hatter;
        System.Drawing.Font font;
        /// <summary>
        /// Seven areas of the 310×420 panel, each with an outer rectangle for fill and border in
        /// column 0 and a text rectangle inset by 5 px in column 1: rows 0–3 answers, 4 question, 5
        /// logo, 6 category line.
        /// </summary>
        System.Drawing.Rectangle[,] displayRectangles;
        /// <summary>
        /// Topic read from the ini, shown in the rules message.
        /// </summary>
        String temakor;

        /// <summary>
        /// Uses the extra last row of kategoriak and kategoriak2, filled by kviz2_Load, for the
        /// total and the per-category list.
        /// </summary>
        void button_sz_info_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("A játék számára összesen " + kategoriadb + " kategória," + " ezen belül pedig " + kategoriak2[kategoriadb] + " darab kérdés áll rendelkezésre.\n" + kategoriak[kategoriadb, 0], "Információ");
        }
        
        /// <summary>
        /// All 20 slots are filled whatever the numeric box says; the box only limits how many are
        /// asked.
        /// </summary>
        void button_sz_indit_Click(object sender, System.EventArgs e) //jatek indul
        {
            groupBox_mod.Enabled = false;
            status = 1;
            int i, j, k;
            int db;
            bool talalt;
            string csere;


            Random r = new Random();
            
            for (i = 0; i < 20; i++)
            {
                do
                {
                    // Picks a category, then a question within it; r.Next() is never negative, so
                    // both remainders stay in range.
                    db = r.Next() % kategoriadb;

                    k = r.Next() % kategoriak2[db];

                    // A pick equal to an earlier slot is retried, but only while i is below the
                    // total number of questions, so with fewer than 20 questions in all the later
                    // slots may repeat and the loop still ends.
                    if (i > 0 && i < kategoriak2[kategoriadb])
                    {
                        talalt = false;

                        for (j = 0; j < i; j++)
                        {
                            if (Aktualis2[j, 0] == db && Aktualis2[j, 1] == k)
                                talalt = true;
                        }

                        if (talalt)
                        {
                            // continue jumps to the while(true) test, so a new pair is drawn.
                            continue;
                        }
                    }

                    Aktualis2[i, 0] = db;
                    Aktualis2[i, 1] = k;

                    // Answer slots 0–3 get columns 1–4, so before shuffling the correct answer
                    // sits in slot 0; slot 5 keeps it for judging.
                    Aktualis[i, 0] = Kerdesek[db][k, 1];
                    Aktualis[i, 1] = Kerdesek[db][k, 2];
                    Aktualis[i, 2] = Kerdesek[db][k, 3];
                    Aktualis[i, 3] = Kerdesek[db][k, 4];
                    Aktualis[i, 4] = Kerdesek[db][k, 0];
                    Aktualis[i, 5] = Kerdesek[db][k, 1];
                    // 49 swaps of two distinct random slots mix the four answers; db and k are
                    // reused as slot indexes here because the picked pair is already stored in
                    // Aktualis2.
                    for (j = 0; j < 49; j++)
                    {
                        db = r.Next() % 4;

                        do
                            k = r.Next() % 4;
                        while (db == k);

                        csere = Aktualis[i, db];
                        Aktualis[i, db] = Aktualis[i, k];
                        Aktualis[i, k] = csere;
                    }
                    // Leaves the retry loop once the slot is filled.
                    break;
                } while (true);
            }

            // Per-game state must be clear, or the click handler would ignore clicks because
            // tickcounter is nonzero.
            sorszam = 0;

            tickcounter = 0;
            jelolve = false;
            helyes = 0;
            helytelen = 0;
            
            // Refresh replaces the background picture with the first question because status is
            // now 1.
            panel_kerdes.Enabled = true;
            panel_kerdes.Refresh();
        }
        
        /// <summary>
        /// Maps rows 0–3 to their letter labels; any other value gives an empty string.
        /// </summary>
        string betujel(Int32 x)
        {
            if (x == 0)
                return "A:";
            if (x == 1)
                return "B:";
            if (x == 2)
                return "C:";
            if (x == 3)
                return "D:";
            return "";
        }

        void panel_kerdes_Paint(object sender, System.Windows.Forms.PaintEventArgs e) //kirajzolasok
        {
            // With no game running only the background picture is drawn.
            if (status == 0)
            {
                e.Graphics.DrawImage(hatter, 0, 0, 310, 420);
                return;
            }

            int i;

            //Kerek kep kirajzolasa:
            e.Graphics.FillRectangle(System.Drawing.Brushes.LightBlue, displayRectangles[5, 0]);

            // Aktualis2[sorszam, 0] is the current question's category, selecting its logo here
            // and its name below.
            e.Graphics.DrawImage(hatterek[Aktualis2[sorszam, 0]], displayRectangles[5, 1]);


            //Kerek keret kirajzolasa:
            e.Graphics.DrawRectangle(System.Drawing.Pens.Black, displayRectangles[5, 0]);


            //Kategoria kirajzolasa:
            e.Graphics.FillRectangle(System.Drawing.Brushes.LightBlue, displayRectangles[6, 0]);
            e.Graphics.DrawString("Témakör: " + kategoriak[Aktualis2[sorszam, 0], 1], font, System.Drawing.Brushes.Black, displayRectangles[6, 1], format);
            e.Graphics.DrawRectangle(System.Drawing.Pens.Black, displayRectangles[6, 0]);


            //Kerdest tartalmazo mezo kirajzolasa (feher szines):
            e.Graphics.FillRectangle(System.Drawing.Brushes.White, displayRectangles[4, 0]);
            e.Graphics.DrawString((sorszam + 1) + ". kérdés: " + Aktualis[sorszam, 4], font, System.Drawing.Brushes.Black, displayRectangles[4, 1], format);
            e.Graphics.DrawRectangle(System.Drawing.Pens.Black, displayRectangles[4, 0]);

            // The chosen row is orange in status 2 and in the on-phase of the flashing; in the
            // off-phase it is green if its text equals the stored correct answer, else red. Other
            // rows, and all rows in status 1, are white. Example: status 3, jelolve false,
            // valaszidx 2 paints row 2 green or red.
            for (i = 0; i < 4; i++) // A kerdesekre vonatkozo kirajzolasok
            {
                if (i == valaszidx && (status == 2 || (status == 3 && jelolve)))
                {
                    e.Graphics.FillRectangle(System.Drawing.Brushes.Orange, displayRectangles[i, 0]);
                }
                else if (i == valaszidx && status == 3 && !jelolve)
                {
                    if (Aktualis[sorszam, valaszidx] == Aktualis[sorszam, 5])
                        e.Graphics.FillRectangle(System.Drawing.Brushes.Green, displayRectangles[i, 0]);
                    else
                        e.Graphics.FillRectangle(System.Drawing.Brushes.Red, displayRectangles[i, 0]);
                }
                else
                {
                    e.Graphics.FillRectangle(System.Drawing.Brushes.White, displayRectangles[i, 0]);
                }
                
                // Answer text goes left-aligned in the inset rectangle after its letter.
                e.Graphics.DrawString(betujel(i) + " " + Aktualis[sorszam, i], font, System.Drawing.Brushes.Black, displayRectangles[i, 1], format2);
                e.Graphics.DrawRectangle(System.Drawing.Pens.Black, displayRectangles[i, 0]);
            }

        }
        
        void panel_kerdes_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e) // egerkattintasok
        {
            // Clicks are ignored while a result is highlighted or flashing.
            if (tickcounter != 0)
                return;
            if (status != 0 && status != 1)
                return;
            // Accepts only points inside the answer rows and off the row borders. Example: y = 345
            // gives (345 - 300) / 30 = 1, row B; y = 330 lies on a border and is ignored.
            if (e.X <= 0 || e.X >= 310 || e.Y <= 300 || e.Y >= 420 || e.Y % 30 == 0)
                return;

            status = 2;
            jelolve = true;
            valaszidx = (e.Y - 300) / 30;

            // The disabled panel takes no more clicks until timer_villog ends the flashing;
            // timer_jelol takes over after one second.
            panel_kerdes.Enabled = false;
            panel_kerdes.Refresh();
            timer_jelol.Start();
        }

        /// <summary>
        /// kviz2.ini holds: a skipped line, the topic, a skipped line, the category count, a
        /// skipped line, then per category a skipped line, the question file name, the logo file
        /// name, the display name and the question count. Paths are relative to the working
        /// directory and text is read in code page 1250.
        /// </summary>
        void kviz2_Load(object sender, System.EventArgs e) //elso betoltesnel lefut
        {            
            System.IO.StreamReader file = null, file2 = null;
            try
            {
                //kotelezo gombok letiltasa:
                panel_kerdes.Enabled = false;
                //font definialasa:
                font = new System.Drawing.Font("Microsoft Sans Serif", 8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);

                //Temakor beolvasasa:
                file = new System.IO.StreamReader("kviz2/kviz2.ini", System.Text.Encoding.GetEncoding(1250));
                file.ReadLine();
                temakor = file.ReadLine(); //beolvas egy sort
                file.ReadLine();

                //parameter beallitasa:
                Int32 sorok_szama = 0;
                int i, j;
                string kategoriak_lista;
                kategoriak_lista = "";

                //Kategoria parameter beolvasasa:
                kategoriadb = System.Convert.ToInt16(file.ReadLine());


                // One row beyond the categories keeps the summary filled in after the loop.
                kategoriak = new string[kategoriadb + 1, 2];
                kategoriak2 = new int[kategoriadb + 1];
                hatterek = new System.Drawing.Image[kategoriadb];
                hatter = System.Drawing.Image.FromFile("kviz2/hatter.jpg");

                Aktualis = new string[20, 6]; /* 20 féle kérdés ezek aztán elkeverednek ezekbol csinalok 1 jatekot */
                Aktualis2 = new int[20, 2];

                //Kategoriak beolvasasa:
                file.ReadLine();
                for (i = 0; i < kategoriadb; i++)
                {
                    file.ReadLine();

                    //Kategoria file beolvasasa //////////////////////////////////
                    kategoriak[i, 0] = file.ReadLine();
                    hatterek[i] = System.Drawing.Image.FromFile("kviz2/logo/" + file.ReadLine());
                    kategoriak[i, 1] = file.ReadLine();

                    kategoriak2[i] = System.Convert.ToInt16(file.ReadLine());
                    sorok_szama = kategoriak2[i] + sorok_szama;

                    kategoriak_lista = kategoriak_lista + "\n" + kategoriak[i, 1] + ": " + kategoriak2[i] + " db";
                }
                file.Close();
                kategoriak[kategoriadb, 0] = kategoriak_lista;
                kategoriak2[kategoriadb] = sorok_szama;  /*Az osszes kérdés szamát jelenti*/

                //Kerdesek beolvasasa:
                Kerdesek = new string[kategoriadb][,];
                for (i = 0; i < kategoriadb; i++)
                {
                    // Each question file starts with one skipped line, then five lines per
                    // question in Kerdesek's column order; the count comes from the ini, not from
                    // the file.
                    Kerdesek[i] = new string[kategoriak2[i], 5];
                    file2 = new System.IO.StreamReader("kviz2/kerdes/" + kategoriak[i, 0], System.Text.Encoding.GetEncoding(1250));
                    file2.ReadLine();
                    for (j = 0; j < kategoriak2[i]; j++)
                    {
                        Kerdesek[i][j, 0] = file2.ReadLine();
                        Kerdesek[i][j, 1] = file2.ReadLine();
                        Kerdesek[i][j, 2] = file2.ReadLine();
                        Kerdesek[i][j, 3] = file2.ReadLine();
                        Kerdesek[i][j, 4] = file2.ReadLine();
                    }
                    file2.Close();
                }

                /*Display Rectangles (0-A,1-B,2-C,3-D, 4-q, 5-abdoz,6-temakord)*/
                displayRectangles = new System.Drawing.Rectangle[7, 2];
                // Answer rows are 30 px high from y 300 to 420, matching the hit test in
                // panel_kerdes_MouseClick.
                displayRectangles[0, 0] = new System.Drawing.Rectangle(0, 300, 310, 30);
                displayRectangles[0, 1] = new System.Drawing.Rectangle(5, 300, 300, 30);
                displayRectangles[1, 0] = new System.Drawing.Rectangle(0, 330, 310, 30);
                displayRectangles[1, 1] = new System.Drawing.Rectangle(5, 330, 300, 30);
                displayRectangles[2, 0] = new System.Drawing.Rectangle(0, 360, 310, 30);
                displayRectangles[2, 1] = new System.Drawing.Rectangle(5, 360, 300, 30);
                displayRectangles[3, 0] = new System.Drawing.Rectangle(0, 390, 310, 30);
                displayRectangles[3, 1] = new System.Drawing.Rectangle(5, 390, 300, 30);
                displayRectangles[4, 0] = new System.Drawing.Rectangle(0, 240, 310, 60);
                displayRectangles[4, 1] = new System.Drawing.Rectangle(5, 240, 300, 60);
                displayRectangles[5, 0] = new System.Drawing.Rectangle(0, 30, 310, 210);
                displayRectangles[5, 1] = new System.Drawing.Rectangle(5, 35, 300, 200);
                displayRectangles[6, 0] = new System.Drawing.Rectangle(0, 0, 310, 30);
                displayRectangles[6, 1] = new System.Drawing.Rectangle(5, 0, 300, 30);

                //Format Text Centering:
                format = new System.Drawing.StringFormat();
                format.Alignment = System.Drawing.StringAlignment.Center;
                format.LineAlignment = System.Drawing.StringAlignment.Center;

                //Format Text Aligning To Left:
                format2 = new System.Drawing.StringFormat();
                format2.Alignment = System.Drawing.StringAlignment.Near;
                format2.LineAlignment = System.Drawing.StringAlignment.Center;

                // status 0 makes the panel paint the background picture.
                status = 0;
                groupBox_mod.Enabled = true;
            }
            catch (Exception ex) //a try canban dob ki hibat
            {
            	// Any failure, such as a missing file or bad count, shows the message under the
            	// title HIBA and closes the window.
            	System.Windows.Forms.MessageBox.Show(ex.Message, "HIBA");
				Close();
            }
            finally //a fajlok bezarasa hiba eseten is
            {
                // Closes readers left open when an exception interrupted reading.
                if (file != null)
                    file.Close();
                if (file2 != null)
                    file2.Close();
            }
        }

        /// <summary>
        /// Runs once: status 3 starts the result phase, still orange because jelolve is true, and
        /// the flash timer begins.
        /// </summary>
        void timer_jelol_Tick(object sender, System.EventArgs e)
        {
            timer_jelol.Stop();
            status = 3;
            panel_kerdes.Refresh();
            timer_villog.Start();
        }

        void timer_villog_Tick(object sender, System.EventArgs e)
        {
            // Each tick flips the row between orange and its green or red result colour.
            jelolve = !jelolve;
            panel_kerdes.Refresh();
            tickcounter++;
            // 16 ticks of 125 ms give two seconds, eight on-off cycles; jelolve is then set false
            // so the final paint shows the result colour.
            if (tickcounter >= 8 * 2)
            {
                tickcounter = 0;
                timer_villog.Stop();
                jelolve = false;
                panel_kerdes.Refresh();
                // Scoring compares the chosen row's text with the stored correct answer.
                if (Aktualis[sorszam, valaszidx] == Aktualis[sorszam, 5])
                {
                    helyes++;
                }
                else
                {
                    helytelen++;
                }
                // status 1 paints every row white for the next question.
                status = 1;
                
                // Value is a decimal from 6 to 20; with 6, the game ends after sorszam 5, the
                // sixth answer.
                if (sorszam < numericUpDown_sz_darabszam.Value - 1)
                {
                    sorszam++;
                    panel_kerdes.Refresh();
                    panel_kerdes.Enabled = true;
                }
                else
                {
                    // status 0 ends the game; the panel stays disabled until a new game is
                    // started.
                    status = 0;
                    System.Windows.Forms.MessageBox.Show("Helyes válaszok száma: " + helyes + ".\nRossz válaszok száma: " + helytelen + ".", "Játék vége");
                }
            }
        }

        /// <summary>
        /// Otherwise abandons the game, shows the background and enables the settings again;
        /// questions are drawn anew only by the start button.
        /// </summary>
        void button_newgame_Click(object sender, System.EventArgs e) // uj jatek gomb
        {
            if (tickcounter != 0)
                return;
            if (status != 0 && status != 1)
                return;
            panel_kerdes.Enabled = false;
            status = 0;
            panel_kerdes.Refresh();
            groupBox_mod.Enabled = true;
        }

        /// <summary>
        /// The message embeds the topic read from the ini.
        /// </summary>
        void button_szabaly_Click(object sender, System.EventArgs e) //szabaly gomb
        {
            if (tickcounter != 0)
                return;
            if (status != 0 && status != 1)
                return;
            System.Windows.Forms.MessageBox.Show("A játékosnak különböző, " + temakor + " kvízkérdéseket teszt fel a program.\n" + "A kérdések feleletválasztósak: négy válaszlehetőséget is megadunk, " + "melyek közül a játékosnak kell kiválasztania a helyeset.", "Szabály");
        }

        /// <summary>
        /// Same guard as the other buttons: no closing while an answer is shown.
        /// </summary>
        void button_exit_Click(object sender, System.EventArgs e) // kilepes gomb
        {
            if (tickcounter != 0)
                return;
            if (status != 0 && status != 1)
                return;           
			Close();
        }
        
    }
        
}
