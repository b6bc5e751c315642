/*
 * Tests the DataBase helper against a live database. Each test first rebuilds its own table
 * through Run, then drives one DataBase call and reads the result back, mostly through a fresh
 * DataBase instance. The tests share one database, so each uses its own table name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DataBaseManager;
using Xunit;

// Each call of DataBase against the PostgreSQL database that the program's App.config names.
public class DataBaseTests
{
    /// <summary>
    /// Runs the statements in order through ExecuteSqls; each test starts with DROP IF EXISTS, so a
    /// table left by an earlier run is replaced.
    /// </summary>
    static void Run(params string[] sqls)
    {
        new DataBase().ExecuteSqls(new List<string>(sqls));
    }

    /// <summary>
    /// The name is given without the @ that the SQL text uses for the same parameter.
    /// </summary>
    static CustomerParameter Parameter(string name, DbType type, object value)
    {
        return new CustomerParameter { ParameterName = name, ParaMeterDbType = type, ParameterValue = value, Direction = ParameterDirection.Input };
    }

    [Fact]
    public void SaveWritesAChangedRowBack()
    {
        Run("DROP TABLE IF EXISTS t_save", "CREATE TABLE t_save (id int PRIMARY KEY, name text)", "INSERT INTO t_save VALUES (1, 'old')");
        DataBase db = new DataBase("SELECT id, name FROM t_save");
        DataTable dt = db.getdatatable();
        dt.Rows[0]["name"] = "new";
        // A look-up on the same instance before saving leaves save's own query in place.
        Assert.Equal("old", db.GetzdValue("SELECT name FROM t_save WHERE id = 1"));
        // The check reads through a new instance, so the value comes from the table and not from
        // dt.
        db.save();
        Assert.Equal("new", new DataBase().GetzdValue("SELECT name FROM t_save WHERE id = 1"));
    }

    [Fact]
    public void ExecuteSqlWithParametersStoresTheirValues()
    {
        Run("DROP TABLE IF EXISTS t_param", "CREATE TABLE t_param (id int, name varchar(10))");
        List<CustomerParameter> parameters = new List<CustomerParameter> { Parameter("id", DbType.Int32, 7), Parameter("name", DbType.String, "seven") };
        // Returns true on success; "id" and "name" fill @id and @name.
        Assert.True(new DataBase().ExecuteSql("INSERT INTO t_param VALUES (@id, @name)", parameters));
        Assert.Equal("seven", new DataBase().GetzdValue("SELECT name FROM t_param WHERE id = 7"));
    }

    [Fact]
    public void GetCountTellsWhetherTheQueryHasRows()
    {
        Run("DROP TABLE IF EXISTS t_count", "CREATE TABLE t_count (id int)");
        DataBase db = new DataBase();
        // A query with no rows gives -1; once a row exists the result is 1.
        Assert.Equal(-1, db.GetCount("SELECT id FROM t_count"));
        Assert.True(db.ExecuteSql("INSERT INTO t_count VALUES (1)"));
        Assert.Equal(1, db.GetCount("SELECT id FROM t_count"));
    }

    [Fact]
    public void ExecuteSqlReturnIDGivesTheNewKey()
    {
        // The serial key gives 'a' the id 1, so the next insert must hand back 2 through the ref
        // argument.
        Run("DROP TABLE IF EXISTS t_id", "CREATE TABLE t_id (id serial PRIMARY KEY, name text)", "INSERT INTO t_id (name) VALUES ('a')");
        int id = 0;
        Assert.True(new DataBase().ExecuteSqlReturnID("INSERT INTO t_id (name) VALUES ('b') RETURNING id", ref id));
        Assert.Equal(2, id);
    }

    [Fact]
    public void ExecuteSqlsCommitsAllOrRollsAllBack()
    {
        Run("DROP TABLE IF EXISTS t_tx", "CREATE TABLE t_tx (id int)");
        // An empty string in the list is accepted. The second batch fails on 'x' in an int column,
        // and a count of 2 shows that its first insert was undone too. A null list returns false
        // instead of throwing.
        Assert.True(new DataBase().ExecuteSqls(new List<string> { "INSERT INTO t_tx VALUES (1)", "", "INSERT INTO t_tx VALUES (2)" }));
        Assert.ThrowsAny<Exception>(() => new DataBase().ExecuteSqls(new List<string> { "INSERT INTO t_tx VALUES (3)", "INSERT INTO t_tx VALUES ('x')" }));
        Assert.Equal("2", new DataBase().GetzdValue("SELECT count(*) FROM t_tx"));
        Assert.False(new DataBase().ExecuteSqls(null));
    }

    [Fact]
    public void GetDataSetAndGetzdValueReadTheRows()
    {
        // Row 1 is stored with spaces around it, and GetzdValue returns it trimmed; a query that
        // finds no row gives an empty string.
        Run("DROP TABLE IF EXISTS t_read", "CREATE TABLE t_read (id int, name text)", "INSERT INTO t_read VALUES (1, '  padded  '), (2, 'b')");
        DataBase db = new DataBase();
        Assert.Equal(2, db.GetDataSet("SELECT * FROM t_read").Tables[0].Rows.Count);
        Assert.Equal("padded", db.GetzdValue("SELECT name FROM t_read WHERE id = 1"));
        Assert.Equal("", db.GetzdValue("SELECT name FROM t_read WHERE id = 3"));
    }

    [Fact]
    public void GetDataSetSPCallsAFunctionWithItsParameters()
    {
        // CASCADE also drops f_sp, whose result type is the table's row type. With above = 1 the
        // function returns rows 2 and 3 in id order, so the first row is 'b'.
        Run("DROP TABLE IF EXISTS t_sp CASCADE", "CREATE TABLE t_sp (id int, name text)", "INSERT INTO t_sp VALUES (1, 'a'), (2, 'b'), (3, 'c')",
            "CREATE OR REPLACE FUNCTION f_sp(above int) RETURNS SETOF t_sp AS $$ SELECT * FROM t_sp WHERE id > above ORDER BY id $$ LANGUAGE sql");
        DataTable result = new DataBase().GetDataSetSP("f_sp", new List<CustomerParameter> { Parameter("above", DbType.Int32, 1) }).Tables[0];
        Assert.Equal(2, result.Rows.Count);
        Assert.Equal("b", result.Rows[0]["name"]);
    }
}
