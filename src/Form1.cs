namespace DataBaseManager
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Windows.Forms;


	/// <summary>
	/// Main window: takes the publication-year range of the search and starts the analysis.
	/// </summary>
	public class Form1 : Form
	{
		/// <summary>
		/// The current search, read by Form5.
		/// </summary>
		public static SearchSet SearchSet = new SearchSet();
		/// <summary>
		/// The charts that Form5 fills.
		/// </summary>
		public static Statistics STATISTIC = new Statistics();
		private Label label1;
		private TextBox textBox1;
		private Label label2;
		private TextBox textBox2;
		private Button button1;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Publication year from";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(152, 12);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(64, 20);
			this.textBox1.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(224, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(24, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "to";
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(256, 12);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(64, 20);
			this.textBox2.TabIndex = 3;
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(168, 48);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(152, 23);
			this.button1.TabIndex = 4;
			this.button1.Text = "Analyze References...";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 80);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DataBaseManager";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}

		/// <summary>
		/// The log file beside the program.
		/// </summary>
		public static string LogFile
		{
			get { return Path.Combine(Application.StartupPath, "DataBaseManager.log"); }
		}

		/// <summary>
		/// Appends the text, with the time, to the log file.
		/// </summary>
		public static void WriteLogFile(string text)
		{
			File.AppendAllText(LogFile, DateTime.Now + " " + text + Environment.NewLine);
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// A year box that is empty or holds no whole number leaves that end of the range open.
			SearchSet.FromYear = Year(textBox1.Text);
			SearchSet.ToYear = Year(textBox2.Text);
			Form5 wizard = new Form5();
			if(wizard.ShowDialog(this) == DialogResult.OK)
			{
				if(wizard.STATUS)
				{
					STATISTIC.ShowDialog(this);
				}
				else
				{
					MessageBox.Show(this, "The analysis failed. See the log file " + LogFile, "Analyze References",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			wizard.Dispose();
		}

		private static int? Year(string text)
		{
			int year;
			if(int.TryParse(text, out year))
			{
				return year;
			}
			return null;
		}
	}
}
