/*
 * Runs a one-shot analysis dialog. Clicking Next builds six grouped-count queries over the PATENTS
 * table, narrowed by the filter string from Form1.SearchSet. It fills a DataSet from each query
 * through one OLE DB connection and writes the counts and legends into the charts held by
 * Form1.STATISTIC. While the charts fill, the form steps through a five-line checklist and a
 * progress bar, pumping the message loop so both repaint. The same button then becomes Finish with
 * DialogResult OK, and the public STATUS flag reports whether the run finished without an
 * exception.
 */
namespace DataBaseManager
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Imaging;
	using System.Data;
	using System.Data.OleDb;
	using SoftwareFX.ChartFX.Lite;


	public class Form5 : Form
	{
		private PictureBox pictureBox1;
		private ProgressBar progressBar1;
		private Button button1;
		private GroupBox groupBox1;
		private Label label1;
		private Button button2;
		private Label label6;
		/// <summary>
		/// C pictures mark the step in progress and CM pictures the finished ones. Each pair sits
		/// at nearly the same spot beside its L label, and button2_Click swaps them as steps
		/// complete.
		/// </summary>
		private PictureBox C1;
		private PictureBox C2;
		private PictureBox C3;
		private PictureBox C4;
		private Label L1;
		private Label L2;
		private Label L3;
		private Label L4;
		private Label L5;
		private PictureBox C5;
		private PictureBox pictureBox2;
		private PictureBox CM1;
		private PictureBox CM2;
		private PictureBox CM3;
		private PictureBox CM4;
		private PictureBox CM5;
		private Panel panel1;
		private Label label2;
		private Label label3;
		/// <summary>
		/// Set to false only in the catch block of button2_Click, so it stays true only when every
		/// query and chart update succeeded; the form shows all steps done and offers Finish either
		/// way.
		/// </summary>
		public bool STATUS = true;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form5()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form5));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.CM5 = new System.Windows.Forms.PictureBox();
			this.CM4 = new System.Windows.Forms.PictureBox();
			this.CM3 = new System.Windows.Forms.PictureBox();
			this.CM2 = new System.Windows.Forms.PictureBox();
			this.CM1 = new System.Windows.Forms.PictureBox();
			this.C5 = new System.Windows.Forms.PictureBox();
			this.C4 = new System.Windows.Forms.PictureBox();
			this.C3 = new System.Windows.Forms.PictureBox();
			this.C2 = new System.Windows.Forms.PictureBox();
			this.C1 = new System.Windows.Forms.PictureBox();
			this.L5 = new System.Windows.Forms.Label();
			this.L4 = new System.Windows.Forms.Label();
			this.L3 = new System.Windows.Forms.Label();
			this.L2 = new System.Windows.Forms.Label();
			this.L1 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(128, 264);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(144, 240);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(264, 23);
			this.progressBar1.TabIndex = 1;
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(232, 288);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "Cancel";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.CM5);
			this.groupBox1.Controls.Add(this.CM4);
			this.groupBox1.Controls.Add(this.CM3);
			this.groupBox1.Controls.Add(this.CM2);
			this.groupBox1.Controls.Add(this.CM1);
			this.groupBox1.Controls.Add(this.C5);
			this.groupBox1.Controls.Add(this.C4);
			this.groupBox1.Controls.Add(this.C3);
			this.groupBox1.Controls.Add(this.C2);
			this.groupBox1.Controls.Add(this.C1);
			this.groupBox1.Controls.Add(this.L5);
			this.groupBox1.Controls.Add(this.L4);
			this.groupBox1.Controls.Add(this.L3);
			this.groupBox1.Controls.Add(this.L2);
			this.groupBox1.Controls.Add(this.L1);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(144, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(264, 168);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			// 
			// CM5
			// 
			this.CM5.Image = ((System.Drawing.Image)(resources.GetObject("CM5.Image")));
			this.CM5.Location = new System.Drawing.Point(16, 144);
			this.CM5.Name = "CM5";
			this.CM5.Size = new System.Drawing.Size(16, 16);
			this.CM5.TabIndex = 15;
			this.CM5.TabStop = false;
			this.CM5.Visible = false;
			// 
			// CM4
			// 
			this.CM4.Image = ((System.Drawing.Image)(resources.GetObject("CM4.Image")));
			this.CM4.Location = new System.Drawing.Point(16, 120);
			this.CM4.Name = "CM4";
			this.CM4.Size = new System.Drawing.Size(16, 16);
			this.CM4.TabIndex = 14;
			this.CM4.TabStop = false;
			this.CM4.Visible = false;
			// 
			// CM3
			// 
			this.CM3.Image = ((System.Drawing.Image)(resources.GetObject("CM3.Image")));
			this.CM3.Location = new System.Drawing.Point(16, 96);
			this.CM3.Name = "CM3";
			this.CM3.Size = new System.Drawing.Size(16, 16);
			this.CM3.TabIndex = 13;
			this.CM3.TabStop = false;
			this.CM3.Visible = false;
			// 
			// CM2
			// 
			this.CM2.Image = ((System.Drawing.Image)(resources.GetObject("CM2.Image")));
			this.CM2.Location = new System.Drawing.Point(16, 72);
			this.CM2.Name = "CM2";
			this.CM2.Size = new System.Drawing.Size(16, 16);
			this.CM2.TabIndex = 12;
			this.CM2.TabStop = false;
			this.CM2.Visible = false;
			// 
			// CM1
			// 
			this.CM1.Image = ((System.Drawing.Image)(resources.GetObject("CM1.Image")));
			this.CM1.Location = new System.Drawing.Point(16, 48);
			this.CM1.Name = "CM1";
			this.CM1.Size = new System.Drawing.Size(16, 16);
			this.CM1.TabIndex = 11;
			this.CM1.TabStop = false;
			this.CM1.Visible = false;
			// 
			// C5
			// 
			this.C5.Image = ((System.Drawing.Image)(resources.GetObject("C5.Image")));
			this.C5.Location = new System.Drawing.Point(16, 142);
			this.C5.Name = "C5";
			this.C5.Size = new System.Drawing.Size(16, 16);
			this.C5.TabIndex = 10;
			this.C5.TabStop = false;
			this.C5.Visible = false;
			this.C5.Click += new System.EventHandler(this.C5_Click);
			// 
			// C4
			// 
			this.C4.Image = ((System.Drawing.Image)(resources.GetObject("C4.Image")));
			this.C4.Location = new System.Drawing.Point(16, 117);
			this.C4.Name = "C4";
			this.C4.Size = new System.Drawing.Size(16, 16);
			this.C4.TabIndex = 9;
			this.C4.TabStop = false;
			this.C4.Visible = false;
			// 
			// C3
			// 
			this.C3.Image = ((System.Drawing.Image)(resources.GetObject("C3.Image")));
			this.C3.Location = new System.Drawing.Point(16, 93);
			this.C3.Name = "C3";
			this.C3.Size = new System.Drawing.Size(16, 16);
			this.C3.TabIndex = 8;
			this.C3.TabStop = false;
			this.C3.Visible = false;
			// 
			// C2
			// 
			this.C2.Image = ((System.Drawing.Image)(resources.GetObject("C2.Image")));
			this.C2.Location = new System.Drawing.Point(16, 71);
			this.C2.Name = "C2";
			this.C2.Size = new System.Drawing.Size(16, 16);
			this.C2.TabIndex = 7;
			this.C2.TabStop = false;
			this.C2.Visible = false;
			// 
			// C1
			// 
			this.C1.Image = ((System.Drawing.Image)(resources.GetObject("C1.Image")));
			this.C1.Location = new System.Drawing.Point(16, 48);
			this.C1.Name = "C1";
			this.C1.Size = new System.Drawing.Size(16, 16);
			this.C1.TabIndex = 6;
			this.C1.TabStop = false;
			// 
			// L5
			// 
			this.L5.Enabled = false;
			this.L5.Location = new System.Drawing.Point(40, 144);
			this.L5.Name = "L5";
			this.L5.Size = new System.Drawing.Size(216, 16);
			this.L5.TabIndex = 5;
			this.L5.Text = "Rendering charts for output";
			// 
			// L4
			// 
			this.L4.Enabled = false;
			this.L4.Location = new System.Drawing.Point(40, 117);
			this.L4.Name = "L4";
			this.L4.Size = new System.Drawing.Size(216, 16);
			this.L4.TabIndex = 3;
			this.L4.Text = "Performing geography analysis";
			// 
			// L3
			// 
			this.L3.Enabled = false;
			this.L3.Location = new System.Drawing.Point(40, 96);
			this.L3.Name = "L3";
			this.L3.Size = new System.Drawing.Size(216, 16);
			this.L3.TabIndex = 2;
			this.L3.Text = "Performing frequency distribution analysis";
			// 
			// L2
			// 
			this.L2.Enabled = false;
			this.L2.Location = new System.Drawing.Point(40, 72);
			this.L2.Name = "L2";
			this.L2.Size = new System.Drawing.Size(216, 16);
			this.L2.TabIndex = 1;
			this.L2.Text = "Performing patent type analysis";
			// 
			// L1
			// 
			this.L1.Location = new System.Drawing.Point(40, 48);
			this.L1.Name = "L1";
			this.L1.Size = new System.Drawing.Size(216, 16);
			this.L1.TabIndex = 0;
			this.L1.Text = "Obtaining database information...";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(232, 23);
			this.label1.TabIndex = 5;
			this.label1.Text = "Please wait while data set is being analyzed";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// button2
			// 
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button2.Location = new System.Drawing.Point(328, 288);
			this.button2.Name = "button2";
			this.button2.TabIndex = 2;
			this.button2.Text = "Next >>";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(144, 216);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(216, 16);
			this.label6.TabIndex = 7;
			this.label6.Text = "This process could take a few minutes";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(16, 276);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(392, 2);
			this.pictureBox2.TabIndex = 8;
			this.pictureBox2.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Location = new System.Drawing.Point(136, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(272, 248);
			this.panel1.TabIndex = 9;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(56, 168);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(168, 16);
			this.label3.TabIndex = 1;
			this.label3.Text = "Click the Next button to continue";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(256, 40);
			this.label2.TabIndex = 0;
			this.label2.Text = "The data analisis may take up to 3-5 minutes, depending on the speed of your comp" +
				"uter and the number of active threats";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Form5
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(418, 320);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form5";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Analyze References";
			this.Load += new System.EventHandler(this.Form5_Load);
			this.groupBox1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void C5_Click(object sender, System.EventArgs e)
		{
		
		}

		private void Form5_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Handles both stages of the wizard button. While its text is "Next &gt;&gt;" it runs the
		/// whole analysis synchronously on the UI thread. Afterwards the text is "Finish" and the
		/// button's DialogResult of OK closes the dialog, so this body is skipped.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			// t1 is overwritten just before the last step, so the pause check at the end measures
			// only the assignee chart work.
			DateTime t1= DateTime.Now;

			if(button2.Text=="Next >>")
			{
				panel1.Visible=false;

				// Disabled before the first DoEvents so that a click arriving while messages are
				// pumped cannot start a second run.
				button2.Enabled=false;

				Application.DoEvents();

				// An empty result means no filter. Otherwise it is spliced in right after FROM
				// PATENTS, so it must begin with a space and its own WHERE keyword.
				string SEARCH_QUERY = Form1.SearchSet.WHERE_QUERY();
				string YEARQ = "SELECT DISTINCT Year([PublicationDate]) AS EXP1, Count(*) AS NUM1 "+  
					"FROM PATENTS " + SEARCH_QUERY + "GROUP BY Year([PublicationDate])";
				Application.DoEvents();
				string MONTHQ = "SELECT DISTINCT MONTH([PublicationDate]) AS EXP1, Count(*) AS NUM1 " + 
					"FROM PATENTS" + SEARCH_QUERY + " GROUP BY MONTH([PublicationDate])";

				string TYPEQ = "SELECT DISTINCT [Patenttype] AS EXP1, Count(*) AS NUM1 " +
					"FROM PATENTS" + SEARCH_QUERY + " GROUP BY [Patenttype]";
				string WHER;
				// Each non-empty check is added to the filter. With no search filter it starts its
				// own WHERE; otherwise it is ANDed on, e.g. " WHERE (x)" becomes " WHERE (x) AND
				// ([State] <> '')".
				if(SEARCH_QUERY=="")
				{
					WHER = " WHERE ([State] <> '') ";
				}
				else
				{
					WHER = SEARCH_QUERY + " AND ([State] <> '')";
				}
				string STATEQ = "SELECT DISTINCT [State] AS EXP1, Count(*) AS NUM1 " + 
					"FROM PATENTS" + WHER + " GROUP BY [State]";
				if(SEARCH_QUERY=="")
				{
					WHER = " WHERE ([COUNTRY] <> '') ";
				}
				else
				{
					WHER = SEARCH_QUERY + " AND ([COUNTRY] <> '')";
				}
				// Sorted by count, largest first, so the 15-row cap applied later keeps the most
				// frequent countries; the assignee query is ordered the same way.
				string COUNTQ = "SELECT DISTINCT [COUNTRY] AS EXP1, Count(*) AS NUM1 " + 
					"FROM PATENTS" + WHER + " GROUP BY [COUNTRY] ORDER BY COUNT(*) DESC";
				if(SEARCH_QUERY=="")
				{
					WHER = " WHERE ([PA] <> '') ";
				}
				else
				{
					WHER = SEARCH_QUERY + " AND ([PA] <> '')";
				}
				string ASSIGNQ = "SELECT DISTINCT [PA] AS EXP1, Count(*) AS NUM1 " + 
					"FROM PATENTS" + WHER + " GROUP BY [PA] ORDER BY Count(*) DESC";

				Cursor.Current = Cursors.WaitCursor;
				Application.DoEvents();
				OleDbConnection DBCONN = new OleDbConnection();
								// Points the Jet OLE DB provider at the database file in the DATA
								// folder under the program's start-up directory.
								DBCONN.ConnectionString =  "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" 
					+ Application.StartupPath  
					+ "/DATA/patents.dll;" + "Jet OLEDB:Database Password=YOUR_DB_PASSWORD;";


				OleDbCommand YEARCOMM = new OleDbCommand(YEARQ,DBCONN);
				OleDbCommand MONTHCOMM = new OleDbCommand(MONTHQ,DBCONN);
				OleDbCommand TYPECOMM = new OleDbCommand(TYPEQ,DBCONN);

				OleDbCommand STATECOMM = new OleDbCommand(STATEQ,DBCONN);
				OleDbCommand COUNTCOMM = new OleDbCommand(COUNTQ,DBCONN);
				OleDbCommand ASSCOMM = new OleDbCommand(ASSIGNQ,DBCONN);

				OleDbDataAdapter YEARADPT = new OleDbDataAdapter(YEARCOMM);
				OleDbDataAdapter MONTHADPT = new OleDbDataAdapter(MONTHCOMM);
				OleDbDataAdapter TYPEADPT = new OleDbDataAdapter(TYPECOMM);

				OleDbDataAdapter STATEADPT = new OleDbDataAdapter(STATECOMM);
				OleDbDataAdapter COUNTADPT = new OleDbDataAdapter(COUNTCOMM);
				OleDbDataAdapter ASSADPT = new OleDbDataAdapter(ASSCOMM);

				DataSet DS, DSM, DST, DSA, DSC, DSS;
				try
				{
					DBCONN.Open();
					int i;
					DS = new DataSet();
					DSM = new DataSet();
					DST = new DataSet();
					DSA = new DataSet();
					DSC = new DataSet();
					DSS = new DataSet();

					// All six queries run here before any chart is touched, so the checklist and
					// progress bar only advance once the database work is done; a failure in any
					// Fill skips every chart.
					YEARADPT.Fill(DS,"PATENTS");
					MONTHADPT.Fill(DSM,"PATENTS");
					TYPEADPT.Fill(DST,"PATENTS");
					STATEADPT.Fill(DSS,"PATENTS");
					ASSADPT.Fill(DSA,"PATENTS");
					COUNTADPT.Fill(DSC,"PATENTS");
					int MAXVALUE = 0;
					int CurrentValue;
						// UPDATE THE CHART FOR DATES.................
					Form1.STATISTIC.YearChart.OpenData(COD.Values | COD.AllocHidden,1,DS.Tables["PATENTS"].Rows.Count);
					// One series with one point per year row: Value[0, i] fills series 0,
					// Legend[i] labels the point, and these writes are made between OpenData and
					// CloseData.
					for(i = 0; i<DS.Tables["PATENTS"].Rows.Count; i++)
					{
						CurrentValue = int.Parse(DS.Tables["PATENTS"].Rows[i]["NUM1"].ToString());
						Form1.STATISTIC.YearChart.Value[0, i] = CurrentValue;
						Form1.STATISTIC.YearChart.Legend[i] = DS.Tables["PATENTS"].Rows[i]["EXP1"].ToString();
						if(MAXVALUE<CurrentValue)
						{
							MAXVALUE =CurrentValue;
						}
					}
					// The Y axis runs from 0 to the largest count, e.g. counts 12, 40 and 7 give a
					// 0 to 40 axis; with no rows MAXVALUE stays 0.
					Form1.STATISTIC.YearChart.AxisY.Max = MAXVALUE;
					Form1.STATISTIC.YearChart.AxisY.Min = 0;
					Form1.STATISTIC.YearChart.CloseData(COD.Values);

					Form1.STATISTIC.MonthChart.OpenData(COD.Values | COD.AllocHidden,1,DSM.Tables["PATENTS"].Rows.Count);

						MAXVALUE = 0;

					for(i = 0; i<DSM.Tables["PATENTS"].Rows.Count; i++)
					{
						CurrentValue = int.Parse(DSM.Tables["PATENTS"].Rows[i]["NUM1"].ToString());
						Form1.STATISTIC.MonthChart.Value[0, i] = CurrentValue;

						if(MAXVALUE<CurrentValue)
						{
							MAXVALUE =CurrentValue;
						}

							// Month numbers 1 to 12 get short names. A null PublicationDate gives
							// an empty EXP1, which is counted with its legend entry left unset.
							int MONTH;
							int.TryParse(DSM.Tables["PATENTS"].Rows[i]["EXP1"].ToString(), out MONTH);
							switch(MONTH)
							{
								case 1:
									Form1.STATISTIC.MonthChart.Legend[i] = "Jan"; break;
								case 2:
									Form1.STATISTIC.MonthChart.Legend[i] = "Feb"; break;
								case 3:
									Form1.STATISTIC.MonthChart.Legend[i] = "Mar"; break;
								case 4:
									Form1.STATISTIC.MonthChart.Legend[i] = "Apr"; break;
								case 5:
									Form1.STATISTIC.MonthChart.Legend[i] = "May"; break;
								case 6:
									Form1.STATISTIC.MonthChart.Legend[i] = "Jun"; break;
								case 7:
									Form1.STATISTIC.MonthChart.Legend[i] = "Jul"; break;
								case 8:
									Form1.STATISTIC.MonthChart.Legend[i] = "Aug"; break;
								case 9:
									Form1.STATISTIC.MonthChart.Legend[i] = "Sep"; break;
								case 10:
									Form1.STATISTIC.MonthChart.Legend[i] = "Oct"; break;
								case 11:
									Form1.STATISTIC.MonthChart.Legend[i] = "Nov"; break;
								case 12:
									Form1.STATISTIC.MonthChart.Legend[i] = "Dec"; break;
							}
					}
					Form1.STATISTIC.MonthChart.AxisY.Max = MAXVALUE;
					Form1.STATISTIC.MonthChart.AxisY.Min = 0;
					Form1.STATISTIC.MonthChart.CloseData(COD.Values);

					Application.DoEvents();

					// Step one is done: its C picture is swapped for CM1, and the next step's C
					// picture and label are shown.
					C1.Visible=false;
					C2.Visible=true;L2.Enabled =true;
					CM1.Visible = true;
					progressBar1.Value=10;

					Application.DoEvents();

					
						// UPDATE THE CHART FOR STATES.................
					MAXVALUE =0;
					Form1.STATISTIC.StateChart.OpenData(COD.Values | COD.AllocHidden,1,DSS.Tables["PATENTS"].Rows.Count);

					for(i = 0; i<DSS.Tables["PATENTS"].Rows.Count; i++)
					{
						CurrentValue= int.Parse(DSS.Tables["PATENTS"].Rows[i]["NUM1"].ToString());
						Form1.STATISTIC.StateChart.Value[0, i] = CurrentValue;
						
						// Rows whose grouped value is blank after trimming are labeled N/A; the
						// query excludes only exact empty strings, so whitespace-only values can
						// reach here.
						if(DSS.Tables["PATENTS"].Rows[i]["EXP1"].ToString().Trim()!="")
						{
							Form1.STATISTIC.StateChart.Legend[i] = DSS.Tables["PATENTS"].Rows[i]["EXP1"].ToString();
						}
						else
						{
							Form1.STATISTIC.StateChart.Legend[i] = "N/A";
						}
						if(MAXVALUE<CurrentValue)
						{
							MAXVALUE = CurrentValue;
						}
					}
					Form1.STATISTIC.StateChart.AxisY.Max = MAXVALUE;
					Form1.STATISTIC.StateChart.AxisY.Min = 0;
					Form1.STATISTIC.StateChart.LegendBox = true;
					Form1.STATISTIC.StateChart.CloseData(COD.Values);

					Application.DoEvents();
					
					C2.Visible=false;
					C3.Visible=true;L3.Enabled =true;
					CM2.Visible = true;
					progressBar1.Value=29;
					Application.DoEvents();

					MAXVALUE =0;

					// Only the first 15 rows of the descending country counts are charted, e.g. 40
					// countries give 15 points and 6 countries give 6.
					int ROWCOUNT =  DSC.Tables["PATENTS"].Rows.Count;
					
					if(ROWCOUNT>15)
					{
						ROWCOUNT = 15;
					}
					Form1.STATISTIC.Countrychart.OpenData(COD.Values | COD.AllocHidden,1,ROWCOUNT);

					for(i = 0; i<ROWCOUNT; i++)
					{
						CurrentValue= int.Parse(DSC.Tables["PATENTS"].Rows[i]["NUM1"].ToString());
						Form1.STATISTIC.Countrychart.Value[0, i] = CurrentValue;
						
						if(DSC.Tables["PATENTS"].Rows[i]["EXP1"].ToString().Trim()!="")
						{
							Form1.STATISTIC.Countrychart.Legend[i] = DSC.Tables["PATENTS"].Rows[i]["EXP1"].ToString();
						}
						else
						{
							Form1.STATISTIC.Countrychart.Legend[i] = "N/A";
						}
						if(MAXVALUE<CurrentValue)
						{
							MAXVALUE = CurrentValue;
						}
					}
					Form1.STATISTIC.Countrychart.AxisY.Max = MAXVALUE;
					Form1.STATISTIC.Countrychart.AxisY.Min = 0;
					Form1.STATISTIC.Countrychart.LegendBox = true;
					Form1.STATISTIC.Countrychart.CloseData(COD.Values);

					Application.DoEvents();
					
					C3.Visible=false;
					C4.Visible=true;L4.Enabled =true;
					CM3.Visible = true;
					progressBar1.Value=50;
					Application.DoEvents();
					
						// UPDATE THE CHART FOR TYPE.................
					Form1.STATISTIC.TypeChart.OpenData(COD.Values | COD.AllocHidden,1,DST.Tables["PATENTS"].Rows.Count);

					for(i = 0; i<DST.Tables["PATENTS"].Rows.Count; i++)
					{
						Form1.STATISTIC.TypeChart.Value[0, i] = int.Parse(DST.Tables["PATENTS"].Rows[i]["NUM1"].ToString());
						// Patenttype must parse as an integer, or int.Parse throws and the run
						// ends in the catch block; codes outside 1 to 5 leave that point's legend
						// unset.
						switch(int.Parse(DST.Tables["PATENTS"].Rows[i]["EXP1"].ToString()))
						{
							case 1:
								Form1.STATISTIC.TypeChart.Legend[i] = "United States Patent and Trademark Office (USPTO)";
								break;
							case 2:
								Form1.STATISTIC.TypeChart.Legend[i] = "Worldwide database (WO)";
								break;
							case 3:
								Form1.STATISTIC.TypeChart.Legend[i] = "Patent Abstracts of Japan  (JP)";
								break;
							case 4:
								Form1.STATISTIC.TypeChart.Legend[i] = "ESP@cennet (EP)";
								break;
							case 5:
								Form1.STATISTIC.TypeChart.Legend[i] = "Other resources";
								break;
						}
					}
					Form1.STATISTIC.TypeChart.LegendBox = true;

					Form1.STATISTIC.TypeChart.CloseData(COD.Values);
					Application.DoEvents();

					// Restarting the clock here means the sleep check below times only the
					// assignee step.
					t1 = DateTime.Now;
					C4.Visible=false;
					C5.Visible=true;L5.Enabled =true;
					CM4.Visible = true;
					progressBar1.Value=85;
					Application.DoEvents();

					Application.DoEvents();
		
						// UPDATE THE CHART FOR ASSIGNEE.................
					int RECORDS = 15;
					MAXVALUE =0;
					// RECORDS ends up as the smaller of 15 and the row count.
					if(DSA.Tables["PATENTS"].Rows.Count < RECORDS)
					{
						RECORDS = DSA.Tables["PATENTS"].Rows.Count;
					}
					Form1.STATISTIC.FAchart.OpenData(COD.Values | COD.AllocHidden,1,RECORDS);

					for(i = 0; i<RECORDS; i++)
					{
						CurrentValue = int.Parse(DSA.Tables["PATENTS"].Rows[i]["NUM1"].ToString());
						Form1.STATISTIC.FAchart.Value[0, i] = CurrentValue;
						if(DSA.Tables["PATENTS"].Rows[i]["EXP1"].ToString().Trim()!="")
						{
							Form1.STATISTIC.FAchart.Legend[i] = DSA.Tables["PATENTS"].Rows[i]["EXP1"].ToString();
						}
						else
						{
							Form1.STATISTIC.FAchart.Legend[i] = "N/A";
						}
						if(MAXVALUE<CurrentValue)
						{
							MAXVALUE =CurrentValue;
						}
					}

					Form1.STATISTIC.FAchart.AxisY.Max = MAXVALUE;
					Form1.STATISTIC.FAchart.AxisY.Min = 0;
					// Assignee names appear only in the legend box, with the category axis hidden.
					Form1.STATISTIC.FAchart.AxisX.Visible = false;
					Form1.STATISTIC.FAchart.LegendBox = true;

					Form1.STATISTIC.FAchart.CloseData(COD.Values);

				}
				catch(Exception EXEP)
				{
					// The exception is logged rather than shown, and the method then falls through
					// to the completion code below, so the form still ends in the Finish state.
					STATUS = false;
					Cursor.Current=Cursors.Default;
					Form1.WriteLogFile(EXEP.ToString());
				}
				finally
				{
					if(DBCONN!=null)
					{
						// Close runs on success and failure alike.
						DBCONN.Close();
					}
					Cursor.Current=Cursors.Default;
				}

				DateTime t2= DateTime.Now;
				// Ticks are 100 ns, so dividing by 1000 gives units of 0.1 ms. Under 800 units (80
				// ms) the thread sleeps half a second, which keeps the last step on screen for at
				// least that long.
				long STAMP =(t2.Ticks - t1.Ticks)/1000;
				if(STAMP<800)
				{
					System.Threading.Thread.Sleep(500);
				}

				CM5.Visible=true;
				C5.Visible=false;
				progressBar1.Value=100;
				// Marks every step done whether or not each step actually completed.
				L5.Enabled=L1.Enabled=L2.Enabled=L3.Enabled=L4.Enabled=true;
				CM1.Visible=CM2.Visible=CM3.Visible=CM4.Visible=CM5.Visible=true;
				C1.Visible=C2.Visible=C3.Visible=C4.Visible=C5.Visible=false;

				button2.Text = "Finish";
				// With DialogResult set, the next click closes the dialog and returns OK. The text
				// no longer matches "Next >>", so the analysis is not rerun.
				button2.DialogResult= DialogResult.OK;
				button2.Enabled = true;
				Cursor.Current=Cursors.Default;
				Application.DoEvents();
			}
		}
	}
}
