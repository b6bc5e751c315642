/*
 * Lays out six chart controls in two rows of three, each 320 by 256 pixels; one shared instance
 * lives in Form1.STATISTIC and is shown as a dialog after a successful analysis.
 */
namespace DataBaseManager
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using SoftwareFX.ChartFX.Lite;


	/// <summary>
	/// Window with the six statistics charts that Form5 fills.
	/// </summary>
	public class Statistics : Form
	{
		/// <summary>
		/// Public, so the analysis can write each chart's data directly.
		/// </summary>
		public Chart YearChart;
		public Chart MonthChart;
		public Chart TypeChart;
		public Chart StateChart;
		public Chart Countrychart;
		public Chart FAchart;

		public Statistics()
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
			this.YearChart = new SoftwareFX.ChartFX.Lite.Chart();
			this.MonthChart = new SoftwareFX.ChartFX.Lite.Chart();
			this.TypeChart = new SoftwareFX.ChartFX.Lite.Chart();
			this.StateChart = new SoftwareFX.ChartFX.Lite.Chart();
			this.Countrychart = new SoftwareFX.ChartFX.Lite.Chart();
			this.FAchart = new SoftwareFX.ChartFX.Lite.Chart();
			this.SuspendLayout();
			// 
			// YearChart
			// 
			this.YearChart.Location = new System.Drawing.Point(8, 8);
			this.YearChart.Name = "YearChart";
			this.YearChart.Size = new System.Drawing.Size(320, 256);
			this.YearChart.TabIndex = 0;
			this.YearChart.Text = "Publication year";
			// 
			// MonthChart
			// 
			this.MonthChart.Location = new System.Drawing.Point(336, 8);
			this.MonthChart.Name = "MonthChart";
			this.MonthChart.Size = new System.Drawing.Size(320, 256);
			this.MonthChart.TabIndex = 1;
			this.MonthChart.Text = "Publication month";
			// 
			// TypeChart
			// 
			this.TypeChart.Location = new System.Drawing.Point(664, 8);
			this.TypeChart.Name = "TypeChart";
			this.TypeChart.Size = new System.Drawing.Size(320, 256);
			this.TypeChart.TabIndex = 2;
			this.TypeChart.Text = "Patent type";
			// 
			// StateChart
			// 
			this.StateChart.Location = new System.Drawing.Point(8, 272);
			this.StateChart.Name = "StateChart";
			this.StateChart.Size = new System.Drawing.Size(320, 256);
			this.StateChart.TabIndex = 3;
			this.StateChart.Text = "State";
			// 
			// Countrychart
			// 
			this.Countrychart.Location = new System.Drawing.Point(336, 272);
			this.Countrychart.Name = "Countrychart";
			this.Countrychart.Size = new System.Drawing.Size(320, 256);
			this.Countrychart.TabIndex = 4;
			this.Countrychart.Text = "Country";
			// 
			// FAchart
			// 
			this.FAchart.Location = new System.Drawing.Point(664, 272);
			this.FAchart.Name = "FAchart";
			this.FAchart.Size = new System.Drawing.Size(320, 256);
			this.FAchart.TabIndex = 5;
			this.FAchart.Text = "Assignee";
			// 
			// Statistics
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(992, 536);
			this.Controls.Add(this.YearChart);
			this.Controls.Add(this.MonthChart);
			this.Controls.Add(this.TypeChart);
			this.Controls.Add(this.StateChart);
			this.Controls.Add(this.Countrychart);
			this.Controls.Add(this.FAchart);
			this.Name = "Statistics";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Statistics";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
