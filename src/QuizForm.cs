/*
 * A Windows Forms picture quiz. At load it reads an ini file and one text file per category into a
 * question table. The player then filters by year range and category and starts a game, which
 * shuffles the matching question indices and preloads one image per round. For each image the
 * player picks a category and a year; a one-second timer and then a blinking timer reveal the
 * verdict, score it and move to the next round. The handlers share the status field (0 no game, 1
 * waiting for an answer, 2 answer marked, 3 verdict blinking) together with sorszam, Aktualis and
 * Kerdesek, and kviz_Load must succeed before any other handler can work.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace cycling
{
	public class QuizForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Timer timer_jelol;
		private System.Windows.Forms.Timer timer_villog;
		private System.Windows.Forms.CheckBox checkBox_sz_info;
		private System.Windows.Forms.GroupBox groupBox_mod;
		private System.Windows.Forms.Panel panel_kerdes;
		private System.Windows.Forms.Label label_sz_darabszam;
		private System.Windows.Forms.NumericUpDown numericUpDown_sz_darabszam;
		/// <summary>
		/// osszdb is the total question count read at load. sorszam is the zero-based round index.
		/// helyes, felig and helytelen count full, half and wrong answers. status holds the phase
		/// codes listed above.
		/// </summary>
		int osszdb, sorszam, helyes, felig, helytelen, status;
		/// <summary>
		/// Toggled by the blink timer: when true the answer boxes are painted orange, when false
		/// they are painted green or red by correctness.
		/// </summary>
		bool jelolve;
		private System.Windows.Forms.Panel panel_kep;
		private System.Windows.Forms.ComboBox comboBox_v_verseny;
		private System.Windows.Forms.ComboBox comboBox_v_evszam;
		private System.Windows.Forms.Button button_v_megjelol;
		private System.Windows.Forms.Button button_szabaly;
		private System.Windows.Forms.Button button_exit;
		private System.Windows.Forms.Button button_newgame;
        private NumericUpDown numericUpDown_sz_evszamv;
        private Label label_sz_evszamv;
        private NumericUpDown numericUpDown_sz_evszamk;
        private Label label_sz_evszamk;
        private ComboBox comboBox_sz_verseny;
        private Label label_sz_verseny;
        private Button button_sz_indit;
        /// <summary>
        /// Seven paint areas in panel_kerdes coordinates, filled in kviz_Load and used only by
        /// panel_kerdes_Paint.
        /// </summary>
        private Rectangle[] displayRectangles;
        private Label label_v_evszam;
        private Label label_v_verseny;
        /// <summary>
        /// One row per question. Column 0 is the file-name line, 1 the info text, 2 the image path,
        /// 3 the category key and 4 the four-character year taken from column 0.
        /// </summary>
        private string[,] Kerdesek;
		/// <summary>
		/// Row i holds the category key (used as the text-file name and image folder) in column 0
		/// and the display name in column 1. Rows follow the combo-box order offset by one.
		/// </summary>
		private string[,] Kategoria;
		/// <summary>
		/// Number of questions declared for each category in the ini file; the rows of Kerdesek are
		/// read in these block sizes.
		/// </summary>
		private int[] Kategoriadb;
        private string temakor;
		/// <summary>
		/// Indices into Kerdesek of the questions that pass the filter; after a game starts, only
		/// the first i entries are meaningful, in shuffled order.
		/// </summary>
		private int[] Aktualis;
		/// <summary>
		/// Twenty slots, one per round, matching the question-count maximum; slot n holds the image
		/// of round n.
		/// </summary>
		private Image[] Kepek;
		private Image hatter;
        private Button button_sz_info;
        private Font font;
        private StringFormat format;

		/// <summary>
		/// Counts blink ticks of the current verdict. It is nonzero only while blinking, which the
		/// top buttons use to refuse input.
		/// </summary>
		int tickcounter;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public QuizForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// SetStyle is protected on Control, so it is reached through reflection to turn on
			// double buffering for the two panels, which are repainted eight times a second during
			// blinking.
			MethodInfo setStyle = typeof(Control).GetMethod("SetStyle", BindingFlags.NonPublic | BindingFlags.Instance);
			setStyle.Invoke(panel_kerdes, new object[] { ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true });
			setStyle.Invoke(panel_kep, new object[] { ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true });
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
				if( disposing )
				{
					if (components != null) 
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer_jelol = new System.Windows.Forms.Timer(this.components);
			this.timer_villog = new System.Windows.Forms.Timer(this.components);
			this.checkBox_sz_info = new System.Windows.Forms.CheckBox();
			this.groupBox_mod = new System.Windows.Forms.GroupBox();
			this.button_sz_info = new System.Windows.Forms.Button();
			this.button_sz_indit = new System.Windows.Forms.Button();
			this.comboBox_sz_verseny = new System.Windows.Forms.ComboBox();
			this.label_sz_verseny = new System.Windows.Forms.Label();
			this.numericUpDown_sz_evszamv = new System.Windows.Forms.NumericUpDown();
			this.label_sz_evszamv = new System.Windows.Forms.Label();
			this.numericUpDown_sz_evszamk = new System.Windows.Forms.NumericUpDown();
			this.label_sz_evszamk = new System.Windows.Forms.Label();
			this.label_sz_darabszam = new System.Windows.Forms.Label();
			this.numericUpDown_sz_darabszam = new System.Windows.Forms.NumericUpDown();
			this.panel_kerdes = new System.Windows.Forms.Panel();
			this.label_v_evszam = new System.Windows.Forms.Label();
			this.label_v_verseny = new System.Windows.Forms.Label();
			this.button_v_megjelol = new System.Windows.Forms.Button();
			this.comboBox_v_evszam = new System.Windows.Forms.ComboBox();
			this.comboBox_v_verseny = new System.Windows.Forms.ComboBox();
			this.panel_kep = new System.Windows.Forms.Panel();
			this.button_szabaly = new System.Windows.Forms.Button();
			this.button_exit = new System.Windows.Forms.Button();
			this.button_newgame = new System.Windows.Forms.Button();
			this.groupBox_mod.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sz_evszamv)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sz_evszamk)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sz_darabszam)).BeginInit();
			this.panel_kerdes.SuspendLayout();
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
			// checkBox_sz_info
			// 
			this.checkBox_sz_info.BackColor = System.Drawing.Color.Transparent;
			this.checkBox_sz_info.Checked = true;
			this.checkBox_sz_info.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_sz_info.Location = new System.Drawing.Point(10, 20);
			this.checkBox_sz_info.Name = "checkBox_sz_info";
			this.checkBox_sz_info.Size = new System.Drawing.Size(290, 20);
			this.checkBox_sz_info.TabIndex = 2;
			this.checkBox_sz_info.Text = "Szöveges információk megjelenítése a válaszadáshoz";
			this.checkBox_sz_info.UseVisualStyleBackColor = false;
			// 
			// groupBox_mod
			// 
			this.groupBox_mod.Controls.Add(this.button_sz_info);
			this.groupBox_mod.Controls.Add(this.button_sz_indit);
			this.groupBox_mod.Controls.Add(this.comboBox_sz_verseny);
			this.groupBox_mod.Controls.Add(this.label_sz_verseny);
			this.groupBox_mod.Controls.Add(this.numericUpDown_sz_evszamv);
			this.groupBox_mod.Controls.Add(this.label_sz_evszamv);
			this.groupBox_mod.Controls.Add(this.numericUpDown_sz_evszamk);
			this.groupBox_mod.Controls.Add(this.label_sz_evszamk);
			this.groupBox_mod.Controls.Add(this.label_sz_darabszam);
			this.groupBox_mod.Controls.Add(this.numericUpDown_sz_darabszam);
			this.groupBox_mod.Controls.Add(this.checkBox_sz_info);
			this.groupBox_mod.ForeColor = System.Drawing.Color.Black;
			this.groupBox_mod.Location = new System.Drawing.Point(10, 45);
			this.groupBox_mod.Name = "groupBox_mod";
			this.groupBox_mod.Size = new System.Drawing.Size(310, 150);
			this.groupBox_mod.TabIndex = 4;
			this.groupBox_mod.TabStop = false;
			this.groupBox_mod.Text = "Beállítások";
			// 
			// button_sz_info
			// 
			this.button_sz_info.BackColor = System.Drawing.Color.LightGray;
			this.button_sz_info.Location = new System.Drawing.Point(245, 45);
			this.button_sz_info.Name = "button_sz_info";
			this.button_sz_info.Size = new System.Drawing.Size(55, 46);
			this.button_sz_info.TabIndex = 15;
			this.button_sz_info.Text = "Info ablak";
			this.button_sz_info.UseVisualStyleBackColor = false;
			this.button_sz_info.Click += new System.EventHandler(this.button_sz_info_Click);
			// 
			// button_sz_indit
			// 
			this.button_sz_indit.BackColor = System.Drawing.Color.LightGray;
			this.button_sz_indit.Location = new System.Drawing.Point(245, 95);
			this.button_sz_indit.Name = "button_sz_indit";
			this.button_sz_indit.Size = new System.Drawing.Size(55, 46);
			this.button_sz_indit.TabIndex = 14;
			this.button_sz_indit.Text = "Játék indítása";
			this.button_sz_indit.UseVisualStyleBackColor = false;
			this.button_sz_indit.Click += new System.EventHandler(this.button_sz_indit_Click);
			// 
			// comboBox_sz_verseny
			// 
			this.comboBox_sz_verseny.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_sz_verseny.FormattingEnabled = true;
			this.comboBox_sz_verseny.Location = new System.Drawing.Point(105, 120);
			this.comboBox_sz_verseny.MaxDropDownItems = 15;
			this.comboBox_sz_verseny.Name = "comboBox_sz_verseny";
			this.comboBox_sz_verseny.Size = new System.Drawing.Size(130, 21);
			this.comboBox_sz_verseny.TabIndex = 13;
			// 
			// label_sz_verseny
			// 
			this.label_sz_verseny.Location = new System.Drawing.Point(10, 120);
			this.label_sz_verseny.Name = "label_sz_verseny";
			this.label_sz_verseny.Size = new System.Drawing.Size(90, 20);
			this.label_sz_verseny.TabIndex = 12;
			this.label_sz_verseny.Text = "Verseny:";
			this.label_sz_verseny.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDown_sz_evszamv
			// 
			this.numericUpDown_sz_evszamv.Location = new System.Drawing.Point(105, 95);
			this.numericUpDown_sz_evszamv.Name = "numericUpDown_sz_evszamv";
			this.numericUpDown_sz_evszamv.Size = new System.Drawing.Size(130, 20);
			this.numericUpDown_sz_evszamv.TabIndex = 11;
			// 
			// label_sz_evszamv
			// 
			this.label_sz_evszamv.Location = new System.Drawing.Point(10, 95);
			this.label_sz_evszamv.Name = "label_sz_evszamv";
			this.label_sz_evszamv.Size = new System.Drawing.Size(90, 20);
			this.label_sz_evszamv.TabIndex = 10;
			this.label_sz_evszamv.Text = "Záró évszám:";
			this.label_sz_evszamv.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDown_sz_evszamk
			// 
			this.numericUpDown_sz_evszamk.Location = new System.Drawing.Point(105, 70);
			this.numericUpDown_sz_evszamk.Name = "numericUpDown_sz_evszamk";
			this.numericUpDown_sz_evszamk.Size = new System.Drawing.Size(130, 20);
			this.numericUpDown_sz_evszamk.TabIndex = 9;
			// 
			// label_sz_evszamk
			// 
			this.label_sz_evszamk.Location = new System.Drawing.Point(10, 70);
			this.label_sz_evszamk.Name = "label_sz_evszamk";
			this.label_sz_evszamk.Size = new System.Drawing.Size(90, 20);
			this.label_sz_evszamk.TabIndex = 8;
			this.label_sz_evszamk.Text = "Kezdő évszám:";
			this.label_sz_evszamk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_sz_darabszam
			// 
			this.label_sz_darabszam.Location = new System.Drawing.Point(10, 45);
			this.label_sz_darabszam.Name = "label_sz_darabszam";
			this.label_sz_darabszam.Size = new System.Drawing.Size(90, 20);
			this.label_sz_darabszam.TabIndex = 7;
			this.label_sz_darabszam.Text = "Kérdések száma:";
			this.label_sz_darabszam.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDown_sz_darabszam
			// 
			this.numericUpDown_sz_darabszam.Location = new System.Drawing.Point(105, 45);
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
			this.numericUpDown_sz_darabszam.Size = new System.Drawing.Size(130, 20);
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
			this.panel_kerdes.Controls.Add(this.label_v_evszam);
			this.panel_kerdes.Controls.Add(this.label_v_verseny);
			this.panel_kerdes.Controls.Add(this.button_v_megjelol);
			this.panel_kerdes.Controls.Add(this.comboBox_v_evszam);
			this.panel_kerdes.Controls.Add(this.comboBox_v_verseny);
			this.panel_kerdes.Location = new System.Drawing.Point(10, 200);
			this.panel_kerdes.Name = "panel_kerdes";
			this.panel_kerdes.Size = new System.Drawing.Size(311, 241);
			this.panel_kerdes.TabIndex = 6;
			this.panel_kerdes.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_kerdes_Paint);
			// 
			// label_v_evszam
			// 
			this.label_v_evszam.BackColor = System.Drawing.Color.Transparent;
			this.label_v_evszam.Location = new System.Drawing.Point(10, 75);
			this.label_v_evszam.Name = "label_v_evszam";
			this.label_v_evszam.Size = new System.Drawing.Size(70, 20);
			this.label_v_evszam.TabIndex = 14;
			this.label_v_evszam.Text = "Évszám:";
			this.label_v_evszam.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_v_verseny
			// 
			this.label_v_verseny.BackColor = System.Drawing.Color.Transparent;
			this.label_v_verseny.Location = new System.Drawing.Point(10, 40);
			this.label_v_verseny.Name = "label_v_verseny";
			this.label_v_verseny.Size = new System.Drawing.Size(70, 20);
			this.label_v_verseny.TabIndex = 13;
			this.label_v_verseny.Text = "Verseny:";
			this.label_v_verseny.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// button_v_megjelol
			// 
			this.button_v_megjelol.BackColor = System.Drawing.Color.LightGray;
			this.button_v_megjelol.Location = new System.Drawing.Point(225, 40);
			this.button_v_megjelol.Name = "button_v_megjelol";
			this.button_v_megjelol.Size = new System.Drawing.Size(75, 56);
			this.button_v_megjelol.TabIndex = 11;
			this.button_v_megjelol.Text = "Válasz megjelölése";
			this.button_v_megjelol.UseVisualStyleBackColor = false;
			this.button_v_megjelol.Click += new System.EventHandler(this.button_v_megjelol_Click);
			// 
			// comboBox_v_evszam
			// 
			this.comboBox_v_evszam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_v_evszam.FormattingEnabled = true;
			this.comboBox_v_evszam.Location = new System.Drawing.Point(85, 75);
			this.comboBox_v_evszam.MaxDropDownItems = 15;
			this.comboBox_v_evszam.Name = "comboBox_v_evszam";
			this.comboBox_v_evszam.Size = new System.Drawing.Size(130, 21);
			this.comboBox_v_evszam.TabIndex = 10;
			// 
			// comboBox_v_verseny
			// 
			this.comboBox_v_verseny.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_v_verseny.FormattingEnabled = true;
			this.comboBox_v_verseny.Location = new System.Drawing.Point(85, 40);
			this.comboBox_v_verseny.MaxDropDownItems = 15;
			this.comboBox_v_verseny.Name = "comboBox_v_verseny";
			this.comboBox_v_verseny.Size = new System.Drawing.Size(130, 21);
			this.comboBox_v_verseny.TabIndex = 9;
			// 
			// panel_kep
			// 
			this.panel_kep.Location = new System.Drawing.Point(330, 0);
			this.panel_kep.Name = "panel_kep";
			this.panel_kep.Size = new System.Drawing.Size(400, 600);
			this.panel_kep.TabIndex = 7;
			this.panel_kep.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_kep_Paint);
			// 
			// button_szabaly
			// 
			this.button_szabaly.BackColor = System.Drawing.Color.LightGray;
			this.button_szabaly.Location = new System.Drawing.Point(115, 5);
			this.button_szabaly.Name = "button_szabaly";
			this.button_szabaly.Size = new System.Drawing.Size(100, 35);
			this.button_szabaly.TabIndex = 9;
			this.button_szabaly.Text = "Szabály";
			this.button_szabaly.UseVisualStyleBackColor = false;
			this.button_szabaly.Click += new System.EventHandler(this.button_szabaly_Click);
			// 
			// button_exit
			// 
			this.button_exit.BackColor = System.Drawing.Color.LightGray;
			this.button_exit.Location = new System.Drawing.Point(220, 5);
			this.button_exit.Name = "button_exit";
			this.button_exit.Size = new System.Drawing.Size(100, 35);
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
			this.button_newgame.Size = new System.Drawing.Size(100, 35);
			this.button_newgame.TabIndex = 8;
			this.button_newgame.Text = "Új játék";
			this.button_newgame.UseVisualStyleBackColor = false;
			this.button_newgame.Click += new System.EventHandler(this.button_newgame_Click);
			// 
			// QuizForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Khaki;
			this.ClientSize = new System.Drawing.Size(739, 606);
			this.ControlBox = false;
			this.Controls.Add(this.button_szabaly);
			this.Controls.Add(this.button_exit);
			this.Controls.Add(this.button_newgame);
			this.Controls.Add(this.panel_kep);
			this.Controls.Add(this.panel_kerdes);
			this.Controls.Add(this.groupBox_mod);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "kviz";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Képes kvízjáték";
			this.Load += new System.EventHandler(this.kviz_Load);
			this.groupBox_mod.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sz_evszamv)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sz_evszamk)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sz_darabszam)).EndInit();
			this.panel_kerdes.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Reports how many questions match the current year range, overall and per category and
        /// year. With years 1998 to 2000 and one category chosen, the text gets three "year - n
        /// db;" entries and a total, and volt equals that total.
        /// </summary>
        private void button_sz_info_Click(object sender, EventArgs e)
        {
            int evszamk, evszamv;
            string kiirando;
            int i, k;
            int volt;
            evszamk = Convert.ToInt16(numericUpDown_sz_evszamk.Value);
            evszamv = Convert.ToInt16(numericUpDown_sz_evszamv.Value);
            kiirando = "";
            volt = 0;
            for (i = 0; i < Kategoriadb.Length; i++)
            {
                // Combo index 0 is "(Összes)", so index - 1 addresses the Kategoria row; index 0
                // includes every category.
                if (comboBox_sz_verseny.SelectedIndex == 0 || comboBox_sz_verseny.SelectedIndex - 1 == i)
                {
                    kiirando = kiirando + "\n\n" + Kategoria[i, 1] + ": ";
                    int kategoriadb = 0;
                    for (k = evszamk; k <= evszamv; k++)
                    {
                        int darab = 0;
                        // A full pass over all questions for every category and year pair, so the
                        // cost grows with categories times years times questions.
                        for (int j = 0; j < osszdb; j++)
                        {   
                            if (k == Convert.ToInt16(Kerdesek[j, 4]) && Kerdesek[j, 3] == Kategoria[i, 0])
                            {
                                darab++;
                            }
                        }
                        kategoriadb += darab;
                        kiirando = kiirando + k + " - " + darab + " db; ";
                    }
                    volt += kategoriadb;
                    kiirando = kiirando + " Összesen - " + kategoriadb + " db;";
                }
            }
            MessageBox.Show("A játék számára összesen " + osszdb + " darab kérdés áll rendelkezésre.\n\nEbből az aktuális szűrőfeltételeknek " + volt + " darab kérdés felel meg." + kiirando, "Információ");
        }

        /// <summary>
        /// Starts a game. It gathers the matching questions, rejects filters that leave nothing to
        /// guess or too few questions, builds the answer combo boxes, shuffles and preloads the
        /// images and resets the round state.
        /// </summary>
        private void button_sz_indit_Click(object sender, EventArgs e)
        {
            int i,j;
            int evszamk, evszamv;
            int db;
            evszamk = Convert.ToInt16(numericUpDown_sz_evszamk.Value);
            evszamv = Convert.ToInt16(numericUpDown_sz_evszamv.Value);
            i=0;
            for(j=0;j<osszdb;j++)
            {
                int evszam = Convert.ToInt16(Kerdesek[j,4]);
                String verseny = Kerdesek[j,3];
                if(evszamk<=evszam && evszamv>= evszam)
                {
                        // A match is appended at position i, so Aktualis[0..i-1] keeps the file
                        // order until the shuffle below.
                        if(comboBox_sz_verseny.SelectedIndex==0 || verseny==Kategoria[comboBox_sz_verseny.SelectedIndex-1,0])
                        {
                            Aktualis[i]=j;
                            i++;
                        }
                }
            }
            // With one year and one category both answer boxes would hold a single fixed item, so
            // this case is refused before the count check.
            if(evszamk==evszamv && comboBox_sz_verseny.SelectedIndex!=0)
            {
                   MessageBox.Show("A kiválasztott kategóriák csak egy évszámot és egy versenyt tartalmaznak!\nBővítse a szűrőfeltételeket!", "Hiba");
            }
            else
            {
                // i must reach the chosen round count, which is at least 6; this also guarantees
                // at least two entries for the distinct-index shuffle loop.
                if(i<Convert.ToInt16(numericUpDown_sz_darabszam.Value))
                {
                    MessageBox.Show("A kiválasztott kategóriák nem tartalmaznak elegendő kérdést, a program csak "+i+" darab kérdésből tud választani!\nBővítse a szűrőfeltételeket, vagy kisebb darabszámot adjon meg a kérdésekhez!", "Hiba");
                }
                else
                {
                    groupBox_mod.Enabled = false;
                    status = 1;
                    // With all categories the box gets a placeholder at index 0 and then the names
                    // in Kategoria order, so SelectedIndex - 1 maps back to a Kategoria row. With
                    // one category it gets that single name and is disabled, and Items.Count == 1
                    // later marks that part as not asked.
                    comboBox_v_verseny.Items.Clear();
                    if (comboBox_sz_verseny.SelectedIndex == 0)
                    {
                        comboBox_v_verseny.Enabled = true;
                        comboBox_v_verseny.Items.Add("(Nincs kiválasztva)");
                        for (int ii = 0; ii < Kategoriadb.Length; ii++)
                        {
                            comboBox_v_verseny.Items.Add(Kategoria[ii, 1]);
                        }
                    }
                    else
                    {
                        comboBox_v_verseny.Enabled = false;
                        comboBox_v_verseny.Items.Add(Kategoria[comboBox_sz_verseny.SelectedIndex - 1, 1]);
                    }
                    comboBox_v_verseny.SelectedIndex = 0;
                    comboBox_v_evszam.Items.Clear();
                    // Year items are the decimal strings of the range, and panel_kerdes_Paint and
                    // timer_villog_Tick compare them as text with column 4 of Kerdesek.
                    if (evszamk != evszamv)
                    {
                        comboBox_v_evszam.Enabled = true;
                        comboBox_v_evszam.Items.Add("(Nincs kiválasztva)");
                        for (int k = evszamk; k <= evszamv; k++)
                        {
                            comboBox_v_evszam.Items.Add(k.ToString());
                        }
                    }
                    else
                    {
                        comboBox_v_evszam.Enabled = false;
                        comboBox_v_evszam.Items.Add(evszamk.ToString());
                    }
                    comboBox_v_evszam.SelectedIndex = 0;
                    Random a = new Random();
                    // Mixes the matching indices by 499 swaps of two distinct random positions
                    // taken modulo i, and the first darabszam entries become the rounds.
                    uint ciklus = 499;
                    int masik;
                    do
                    {
                        masik = (Math.Abs(a.Next()) % i);
                        do
                        {
                            j = (Math.Abs(a.Next()) % i);
                        }
                        while (masik == j);
                        int mp = Aktualis[masik];
                        Aktualis[masik] = Aktualis[j];
                        Aktualis[j] = mp;
                        ciklus--;
                    }
                    while (ciklus > 0);
                    // Kepek has 20 slots, matching the NumericUpDown maximum of 20. All images are
                    // loaded here so that paging to the next question does no file I/O. The image
                    // of an earlier game in the slot is released first.
                    for (db = 0; db < Convert.ToInt16(numericUpDown_sz_darabszam.Value); db++)
                    {
                        if (Kepek[db] != null)
                            Kepek[db].Dispose();
                        Kepek[db] = Image.FromFile(Kerdesek[Aktualis[db], 2]);
                    }
                    
                    // Resets the round index and counters; jelolve and tickcounter must start
                    // false and 0 for the blink logic and the top-button guards.
                    sorszam = 0;
                    tickcounter = 0;
                    jelolve = false;
                    helyes = 0;
                    felig = 0;
                    helytelen = 0;
                    panel_kerdes.Visible = true;
                    panel_kerdes.Enabled = true;
                    panel_kerdes.Refresh();
                    panel_kep.Refresh();
                }
            }
        }

        /// <summary>
        /// Draws the round header, the backdrop behind the answer boxes, the phase colouring and,
        /// if enabled, the info text of the current question. It paints nothing while status is 0.
        /// </summary>
        private void panel_kerdes_Paint(object sender, PaintEventArgs e)
        {
            if (status!=0)
            {
                e.Graphics.FillRectangle(Brushes.White, displayRectangles[0]);
                e.Graphics.DrawString((sorszam + 1) + ". kérdés", font, Brushes.Black, displayRectangles[0], format);
                e.Graphics.DrawRectangle(Pens.Black, displayRectangles[0]);
                
                e.Graphics.FillRectangle(Brushes.White, displayRectangles[1]);
                e.Graphics.DrawRectangle(Pens.Black, displayRectangles[1]);
                switch(status)
                {
                    // Answer marked and waiting for timer_jelol: only boxes that offered a choice
                    // (more than one item) are highlighted.
                    case 2 :
                        if (comboBox_v_verseny.Items.Count > 1)
                        {
                            e.Graphics.FillRectangle(Brushes.Orange, displayRectangles[2]);
                        }
                        if (comboBox_v_evszam.Items.Count > 1)
                        {
                            e.Graphics.FillRectangle(Brushes.Orange, displayRectangles[3]);
                        }
                        break;
                    // Verdict phase: each blink tick flips jelolve, so the boxes alternate between
                    // orange and green or red.
                    case 3 :
                        if (jelolve)
                        {
                            if (comboBox_v_verseny.Items.Count > 1)
                            {
                                e.Graphics.FillRectangle(Brushes.Orange, displayRectangles[2]);
                            }
                            if (comboBox_v_evszam.Items.Count > 1)
                            {
                                e.Graphics.FillRectangle(Brushes.Orange, displayRectangles[3]);
                            }
                        }
                        else
                        {
                            if (comboBox_v_verseny.Items.Count > 1)
                            {
                                // The combo index is shifted by one because of the placeholder;
                                // this branch only runs when the placeholder exists.
                                if (Kerdesek[Aktualis[sorszam], 3] == Kategoria[comboBox_v_verseny.SelectedIndex - 1, 0])
                                    e.Graphics.FillRectangle(Brushes.Green, displayRectangles[2]);
                                else
                                    e.Graphics.FillRectangle(Brushes.Red, displayRectangles[2]);
                            }
                            if (comboBox_v_evszam.Items.Count > 1)
                            {
                                // Compared as text: the combo item is the year string and column 4
                                // is the substring taken from the file name.
                                if (Kerdesek[Aktualis[sorszam], 4] == comboBox_v_evszam.Text)
                                    e.Graphics.FillRectangle(Brushes.Green, displayRectangles[3]);
                                else
                                    e.Graphics.FillRectangle(Brushes.Red, displayRectangles[3]);
                            }
                        }
                        break;
                    default :
                        break;
                }
                if (checkBox_sz_info.Checked)
                {
                    e.Graphics.FillRectangle(Brushes.White, displayRectangles[4]);
                    e.Graphics.DrawString("Információ", font, Brushes.Black, displayRectangles[4], format);
                    e.Graphics.DrawRectangle(Pens.Black, displayRectangles[4]);
                    
                    e.Graphics.FillRectangle(Brushes.White, displayRectangles[5]);
                    // The text goes into displayRectangles[6], which is rectangle 5 inset by 5
                    // pixels, so it stays inside the border drawn next.
                    e.Graphics.DrawString(Kerdesek[Aktualis[sorszam], 1], font, Brushes.Black, displayRectangles[6], format);
                    e.Graphics.DrawRectangle(Pens.Black, displayRectangles[5]);
                }
            }
        }

        /// <summary>
        /// Loads configuration, categories and questions. Any exception shows its message and
        /// closes the form, and the finally block closes whichever readers were opened.
        /// </summary>
        private void kviz_Load(object sender, EventArgs e)
        {
            int i, j, k;
            StreamReader olvas = null, olvas2 = null;
            try
            {
                panel_kerdes.Visible = false;

                font = new Font("Microsoft Sans Serif", 8, FontStyle.Regular, GraphicsUnit.Point);

                olvas = new StreamReader("kviz/kviz.ini", Encoding.GetEncoding(1250));

                olvas.ReadLine();
                temakor=olvas.ReadLine();
                olvas.ReadLine();
                int evszamk, evszamv;

                evszamk = Convert.ToInt16(olvas.ReadLine());
                evszamv = Convert.ToInt16(olvas.ReadLine());
                // Both year pickers are limited to the ini range, and they start at its two ends.
                numericUpDown_sz_evszamk.Minimum = evszamk;
                numericUpDown_sz_evszamk.Maximum = evszamv;
                numericUpDown_sz_evszamk.Value = evszamk;
                numericUpDown_sz_evszamv.Minimum = evszamk;
                numericUpDown_sz_evszamv.Maximum = evszamv;
                numericUpDown_sz_evszamv.Value = evszamv;

                int db = Convert.ToInt16(olvas.ReadLine());
                Kategoria = new string[db, 2];
                Kategoriadb = new int[db];
                olvas.ReadLine();
                osszdb = 0;
                comboBox_sz_verseny.Items.Add("(Összes)");
                // Each category takes four ini lines: one skipped, then the key, the display name
                // and the question count. The counts are summed into osszdb to size Kerdesek.
                for (i = 0; i < db; i++)
                {
                    olvas.ReadLine();
                    Kategoria[i, 0] = olvas.ReadLine();
                    Kategoria[i, 1] = olvas.ReadLine();
                    comboBox_sz_verseny.Items.Add(Kategoria[i, 1]);
                    Kategoriadb[i] = Convert.ToInt16(olvas.ReadLine());
                    osszdb = Kategoriadb[i] + osszdb;
                }
                olvas.Close();
                comboBox_sz_verseny.SelectedIndex = 0;

                hatter = Image.FromFile("kviz/hatter.jpg");

                Kerdesek = new string[osszdb, 5];

                k = 0;
                for (i = 0; i < db; i++)
                {
                    // A category file skips one line and then gives two lines per question, file
                    // name and info text. Reading exactly Kategoriadb[i] pairs keeps the
                    // categories in consecutive blocks of Kerdesek.
                    olvas2 = new StreamReader("kviz/" + Kategoria[i, 0] + ".txt", Encoding.GetEncoding(1250));
                    olvas2.ReadLine();
                    for (j = 0; j < Kategoriadb[i]; j++)
                    {
                        Kerdesek[k, 0] = olvas2.ReadLine();
                        Kerdesek[k, 1] = olvas2.ReadLine();
                        Kerdesek[k, 2] = "kviz/" + Kategoria[i, 0] + "/" + Kerdesek[k, 0];
                        Kerdesek[k, 3] = Kategoria[i, 0];
                        // Characters 1 to 4 of the file name are taken as the year; a name whose
                        // characters at positions 1 to 4 are "1998" yields "1998". The name must
                        // therefore have at least five characters.
                        Kerdesek[k, 4] = Kerdesek[k, 0].Substring(1, 4);
                        k++;
                    }
                    olvas2.Close();
                }

                Aktualis = new int[osszdb];

                Kepek = new Image[20];

                displayRectangles = new Rectangle[7];
                displayRectangles[0] = new Rectangle(0, 0, 310, 30);
                displayRectangles[1] = new Rectangle(0, 30, 310, 80);
                // Rectangles 2 and 3 sit 5 pixels around the answer combo boxes at (85,40) and
                // (85,75), which are 130x21, so the colour shows as a frame.
                displayRectangles[2] = new Rectangle(80, 35, 140, 30);
                displayRectangles[3] = new Rectangle(80, 70, 140, 30);
                displayRectangles[4] = new Rectangle(0, 120, 310, 30);
                displayRectangles[5] = new Rectangle(0, 150, 310, 90);
                displayRectangles[6] = new Rectangle(5, 155, 300, 80);

                format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                status = 0;
                groupBox_mod.Enabled = true;
            }
            catch (Exception ex)
            {
            MessageBox.Show(ex.Message,"HIBA");
            Close();
            }
            finally
            {
                // The readers are closed on every path, also when reading fails midway.
                if (olvas != null)
                    olvas.Close();
                if (olvas2 != null)
                    olvas2.Close();
            }
        }

        /// <summary>
        /// Fires one second after an answer is marked. It switches to the verdict phase and paints
        /// once with jelolve still true, then hands over to the 125 ms blink timer.
        /// </summary>
        private void timer_jelol_Tick(object sender, EventArgs e)
        {
            timer_jelol.Stop();
            status = 3;
            panel_kerdes.Refresh();
            timer_villog.Start();
        }

        private void timer_villog_Tick(object sender, EventArgs e)
        {
            // The first tick turns jelolve false, so the verdict colours appear first.
            jelolve = !jelolve;
            panel_kerdes.Refresh();

            tickcounter++;
            
            // 16 ticks of 125 ms give two seconds, eight on/off cycles. jelolve is then forced
            // false so the final paint shows the verdict.
            if (tickcounter >= 16)
            {
            tickcounter=0;
            timer_villog.Stop();
            jelolve = false;
                panel_kerdes.Refresh();
                // A single category item means only the year was asked and a single year item
                // means only the category was asked. When both were asked, one correct part counts
                // as half right.
                if (comboBox_v_verseny.Items.Count == 1)
                {
                    if (Kerdesek[Aktualis[sorszam], 4] == comboBox_v_evszam.Text)
                        helyes++;
                    else
                        helytelen++;
                }
                else if (comboBox_v_evszam.Items.Count == 1)
                {
                    if (Kerdesek[Aktualis[sorszam], 3] == Kategoria[comboBox_v_verseny.SelectedIndex - 1, 0])
                        helyes++;
                    else
                        helytelen++;
                }
                else
                {
                    if (Kerdesek[Aktualis[sorszam], 3] == Kategoria[comboBox_v_verseny.SelectedIndex - 1, 0] && Kerdesek[Aktualis[sorszam], 4] == comboBox_v_evszam.Text)
                        helyes++;
                    else if (Kerdesek[Aktualis[sorszam], 3] != Kategoria[comboBox_v_verseny.SelectedIndex - 1, 0] && Kerdesek[Aktualis[sorszam], 4] != comboBox_v_evszam.Text)
                        helytelen++;
                    else
                        felig++;
                }
            // Returns to the answering phase; the next round resets both boxes to index 0, the
            // placeholder or the only fixed item.
            status=1;
            if(sorszam<numericUpDown_sz_darabszam.Value-1)
            {
                sorszam++;
                comboBox_v_verseny.SelectedIndex = 0;
                comboBox_v_evszam.SelectedIndex = 0;
                panel_kerdes.Refresh();
                panel_kep.Refresh();
                panel_kerdes.Enabled = true;
            }
            else
            {
                // The game ends in status 0, so panel_kep_Paint shows the background on its next
                // repaint. The half-right count is shown only when both parts were asked.
                status = 0;
                if (comboBox_v_verseny.Items.Count > 1 && comboBox_v_evszam.Items.Count > 1)
                    MessageBox.Show("Helyes válaszok száma: "+helyes+".\nFélig helyes válaszok száma: "+felig+".\nRossz válaszok száma: "+helytelen+".","Játék vége");
                else
                    MessageBox.Show("Helyes válaszok száma: " + helyes + ".\nRossz válaszok száma: " + helytelen + ".", "Játék vége");
            }
            }
        }

        /// <summary>
        /// Marks an answer only if every box that offers a choice has a non-placeholder selection.
        /// Disabling the panel locks the choices until timer_villog_Tick ends the round.
        /// </summary>
        private void button_v_megjelol_Click(object sender, EventArgs e)
        {
            if ((comboBox_v_verseny.Items.Count == 1 || (comboBox_v_verseny.Items.Count > 1 && comboBox_v_verseny.SelectedIndex > 0)) && (comboBox_v_evszam.Items.Count == 1 || (comboBox_v_evszam.Items.Count > 1 && comboBox_v_evszam.SelectedIndex > 0)))
            {
                status = 2;
                jelolve = true;
                panel_kerdes.Enabled = false;
                panel_kerdes.Refresh();
                panel_kep.Refresh();
                timer_jelol.Start();
            }
        }

        /// <summary>
        /// The current round's image is drawn at its own size from the top-left corner, so anything
        /// beyond the 400x600 panel is clipped.
        /// </summary>
        private void panel_kep_Paint(object sender, PaintEventArgs e)
        {
            if (status == 0)
            {
                e.Graphics.DrawImage(hatter, 0, 0, hatter.Width, hatter.Height);
            }
            else
            {
                e.Graphics.DrawImage(Kepek[sorszam], 0, 0, Kepek[sorszam].Width, Kepek[sorszam].Height);
            }
        }

        /// <summary>
        /// Only allowed when no verdict is pending or blinking. It hides the question panel and
        /// re-enables the settings; the loaded images stay in Kepek until the next start disposes
        /// them.
        /// </summary>
        private void button_newgame_Click(object sender, EventArgs e)
        {
            if (tickcounter == 0 && (status == 0 || status == 1))
            {
                panel_kerdes.Visible = false;
                status = 0;
                panel_kerdes.Refresh();
                panel_kep.Refresh();
                groupBox_mod.Enabled = true;

            }
        }

        /// <summary>
        /// Shown under the same guard as the other top buttons, with the topic text read from the
        /// ini file.
        /// </summary>
        private void button_szabaly_Click(object sender, EventArgs e)
        {
            if (tickcounter == 0 && (status == 0 || status == 1))
            {
                MessageBox.Show("A játékosnak különböző, "+temakor+" képeket mutat a program.\nMinden képről meg kell mondani, hogy mely évben, azon belül pedig melyik eseményen készült.","Szabály");
            }
        }

        /// <summary>
        /// Closing is refused while an answer is being judged, so the timers never tick on a
        /// closing form.
        /// </summary>
        private void button_exit_Click(object sender, EventArgs e)
        {
            if (tickcounter == 0 && (status == 0 || status == 1))
                Close();
        }
    }
}
