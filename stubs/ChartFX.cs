// Stand-in for the SoftwareFX ChartFX Lite chart control, which no package registry serves. It has only
// the members that Form5 calls: it keeps the values, legends and axis settings that Form5 writes and
// paints one plain bar per point with its legend and value.
namespace SoftwareFX.ChartFX.Lite
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	[Flags]
	public enum COD
	{
		Values = 1,
		AllocHidden = 2
	}

	public class Axis
	{
		public double Max;
		public double Min;
		public bool Visible = true;
	}

	public class Chart : Control
	{
		public double[,] Value = new double[1, 0];
		public string[] Legend = new string[0];
		public Axis AxisX = new Axis();
		public Axis AxisY = new Axis();
		public bool LegendBox;

		public void OpenData(COD codes, int series, int points)
		{
			Value = new double[series, points];
			Legend = new string[points];
		}

		public void CloseData(COD codes)
		{
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The scale runs from AxisY.Min to AxisY.Max, or to the largest value where that is higher.
			double max = AxisY.Max;
			foreach(double v in Value)
			{
				max = Math.Max(max, v);
			}
			e.Graphics.DrawString(Text, Font, Brushes.Black, 0, 0);
			int rowHeight = (Height - 16) / Math.Max(Legend.Length, 1);
			float barSpace = Width / 2 - 40;
			for(int i = 0; i < Legend.Length; i++)
			{
				int y = 16 + i * rowHeight;
				float bar = max > AxisY.Min ? (float)((Value[0, i] - AxisY.Min) / (max - AxisY.Min)) * barSpace : 0;
				e.Graphics.DrawString(Legend[i], Font, Brushes.Black, new RectangleF(0, y, Width / 2 - 4, rowHeight));
				e.Graphics.FillRectangle(Brushes.SteelBlue, Width / 2, y + 1, bar, rowHeight - 2);
				e.Graphics.DrawString(Value[0, i].ToString(), Font, Brushes.Black, Width / 2 + bar + 2, y);
			}
		}
	}
}
