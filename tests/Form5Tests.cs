/*
 * Builds a SQLite PATENTS file of 18 rows over 2001 to 2003, runs Form5 by clicking its button2
 * once, and checks what was written into Form1.STATISTIC's charts. Form1.SearchSet and
 * Form1.STATISTIC are static and shared by every test, so the constructor resets the search and
 * recreates the data each time, and Dispose removes the folder and the log.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DataBaseManager;
using Mono.Data.Sqlite;
using Xunit;

// Runs Form5's analysis as Form1 starts it, on a PATENTS file put where Form5 looks for it.
public class Form5Tests : IDisposable
{
    static readonly string DataDir = Path.Combine(Application.StartupPath, "DATA");

    public Form5Tests()
    {
        Directory.CreateDirectory(DataDir);
        using (SqliteConnection con = OpenData())
        {
            // patents.sql creates the PATENTS table in patents.dll, the file the analysis reads.
            new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patents.sql")), con).ExecuteNonQuery();
            Add(con, "2001-01-15", 1, "CA", "US", "Acme");
            // A blank state here, and a blank assignee in the next row, are shown as N/A in the
            // charts.
            Add(con, "2001-02-15", 2, " ", "US", "Acme");
            Add(con, "2002-02-20", 5, "NY", "JP", " ");
            // Fifteen 2003 rows with distinct countries and assignees give 17 of each, two more
            // than the charts show.
            for (int i = 0; i < 15; i++)
            {
                Add(con, "2003-03-01", 3, "TX", "K" + i, "P" + i);
            }
        }
        // The log is cleared so that the failure test sees only its own run's text.
        File.Delete(Form1.LogFile);
        Form1.SearchSet = new SearchSet();
    }

    public void Dispose()
    {
        Directory.Delete(DataDir, true);
        File.Delete(Form1.LogFile);
    }

    static SqliteConnection OpenData()
    {
        SqliteConnection con = new SqliteConnection("Data Source=" + Path.Combine(DataDir, "patents.dll"));
        con.Open();
        return con;
    }

    static void Add(SqliteConnection con, object date, int type, string state, string country, string assignee)
    {
        SqliteCommand cmd = new SqliteCommand("INSERT INTO PATENTS VALUES (@date, @type, @state, @country, @pa)", con);
        cmd.Parameters.AddWithValue("@date", date);
        cmd.Parameters.AddWithValue("@type", type);
        cmd.Parameters.AddWithValue("@state", state);
        cmd.Parameters.AddWithValue("@country", country);
        cmd.Parameters.AddWithValue("@pa", assignee);
        cmd.ExecuteNonQuery();
    }

    static Form5 RunAnalysis()
    {
        Form5 form = new Form5();
        form.Show();
        // button2 is found by its control name; after one click it reads Finish and carries
        // DialogResult OK.
        Button next = (Button)form.Controls.Find("button2", true)[0];
        next.PerformClick();
        Assert.Equal("Finish", next.Text);
        Assert.Equal(DialogResult.OK, next.DialogResult);
        form.Close();
        return form;
    }

    [Fact]
    public void AnalysisFillsAllSixCharts()
    {
        Assert.True(RunAnalysis().STATUS);
        Statistics charts = Form1.STATISTIC;
        Assert.Equal(new[] { "2001", "2002", "2003" }, charts.YearChart.Legend);
        // 2001 has two rows, 2002 one and 2003 fifteen, and the y axis maximum is set to the
        // largest count, 15.
        Assert.Equal(new double[,] { { 2, 1, 15 } }, charts.YearChart.Value);
        Assert.Equal(15, charts.YearChart.AxisY.Max);
        Assert.Equal(new[] { "Jan", "Feb", "Mar" }, charts.MonthChart.Legend);
        Assert.Equal(new double[,] { { 1, 2, 15 } }, charts.MonthChart.Value);
        Assert.Equal(new[] { "United States Patent and Trademark Office (USPTO)", "Worldwide database (WO)",
            "Patent Abstracts of Japan  (JP)", "Other resources" }, charts.TypeChart.Legend);
        // Types 1, 2, 3 and 5 map in turn to the four legends, so the fifteen type-3 rows fall
        // under the JP source.
        Assert.Equal(new double[,] { { 1, 1, 15, 1 } }, charts.TypeChart.Value);
        // The row with a blank state appears first, labelled N/A.
        Assert.Equal(new[] { "N/A", "CA", "NY", "TX" }, charts.StateChart.Legend);
        Assert.Equal(new double[,] { { 1, 1, 1, 15 } }, charts.StateChart.Value);
        // 17 countries and 17 assignees: the largest come first and the charts stop at 15.
        Assert.Equal(15, charts.Countrychart.Legend.Length);
        Assert.Equal("US", charts.Countrychart.Legend[0]);
        Assert.Equal(2, charts.Countrychart.Value[0, 0]);
        Assert.Equal(15, charts.FAchart.Legend.Length);
        Assert.Equal("Acme", charts.FAchart.Legend[0]);
        // The assignee axis maximum is 2, Acme's count.
        Assert.Equal(2, charts.FAchart.AxisY.Max);
    }

    [Fact]
    public void YearRangeFiltersEveryQuery()
    {
        // Both ends at 2002 leave only the one 2002 row in every chart, which shows that the range
        // reaches each query.
        Form1.SearchSet = new SearchSet { FromYear = 2002, ToYear = 2002 };
        Assert.True(RunAnalysis().STATUS);
        Statistics charts = Form1.STATISTIC;
        Assert.Equal(new[] { "2002" }, charts.YearChart.Legend);
        Assert.Equal(new[] { "Feb" }, charts.MonthChart.Legend);
        Assert.Equal(new[] { "Other resources" }, charts.TypeChart.Legend);
        Assert.Equal(new[] { "NY" }, charts.StateChart.Legend);
        Assert.Equal(new[] { "JP" }, charts.Countrychart.Legend);
        Assert.Equal(new[] { "N/A" }, charts.FAchart.Legend);
    }

    [Fact]
    public void RowWithoutDateIsCountedUnlabelled()
    {
        using (SqliteConnection con = OpenData())
        {
            // A null date gives a null month, which heads the month chart as its own group with a
            // null legend and a count of 1.
            Add(con, DBNull.Value, 1, "CA", "US", "Acme");
        }
        Assert.True(RunAnalysis().STATUS);
        Assert.Equal(new[] { null, "Jan", "Feb", "Mar" }, Form1.STATISTIC.MonthChart.Legend);
        Assert.Equal(new double[,] { { 1, 1, 2, 15 } }, Form1.STATISTIC.MonthChart.Value);
    }

    [Fact]
    public void FailedQueryFailsTheAnalysisAndIsLogged()
    {
        using (SqliteConnection con = OpenData())
        {
            // With the table gone, every query fails, STATUS turns false, and SQLite's error text
            // reaches the log.
            new SqliteCommand("DROP TABLE PATENTS", con).ExecuteNonQuery();
        }
        Assert.False(RunAnalysis().STATUS);
        Assert.Contains("no such table", File.ReadAllText(Form1.LogFile));
    }
}
