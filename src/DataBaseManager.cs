/*
 * Runs SQL text, stored procedures and multi-statement transactions through an ADO.NET provider
 * that is chosen at run time from the provider name and connection string in
 * ServiceManager.DataConnects. The constructor that takes a query also builds an adapter and a
 * command builder, so getdatatable can fill a table and save can write that table's edits back.
 * The parameterless constructor sets up only the factory and connection, for the Execute, Get and
 * GetDataSet methods. The methods that run SQL close the one shared connection in a finally block,
 * so it does not stay open between calls. ExecuteSql and GetCount report errors through a MsgBox
 * dialog and a false or -1 result, while the other methods throw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Configuration;

using Wit.Services;
using Wit.Window.Controls;



namespace DataBaseManager
{
    /// <summary>
    /// 数据库操作
    /// </summary>
    public class DataBase
    {   
        public ConnectionStringSettings settings = null;
       

        /// <summary>
        /// 连接
        /// </summary>
        DbConnection MyCon = null;
         /// <summary>
        /// 查询
        /// </summary>
        DbCommand myCommand = null;
        /// <summary>
        /// 中间对象
        /// </summary>
        DbDataAdapter myAdp = null;
        /// <summary>
        /// 数据集对象
        /// </summary>
        DataSet mySet = null;
        /// <summary>
        ///  数据源适配对象
        /// </summary>
        DbProviderFactory factory = null;
        /// <summary>
        /// 数据处理接口
        /// </summary>
        DbCommandBuilder mybuilder = null;

        /// <summary>
        /// 数据表
        /// </summary>
        DataTable dt = null;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="sql"></param>
        public DataBase(string sql)
        {         
            // The provider is looked up by its invariant name, so every connection, command,
            // adapter and parameter below comes from that one factory.
            factory = DbProviderFactories.GetFactory(ServiceManager.DataConnects.ProviderName);
          
            MyCon = factory.CreateConnection();
           
            MyCon.ConnectionString = ServiceManager.DataConnects.ADOConnectString ;
           
            // The adapter is kept in a field and reused later: getdatatable fills through it and
            // save updates through it.
            myAdp = factory.CreateDataAdapter();
           
            myAdp.SelectCommand = factory.CreateCommand();
          
            myAdp.SelectCommand.CommandText = sql;

            myAdp.SelectCommand.Connection = MyCon;

            // Binding the builder to the adapter lets Update generate INSERT, UPDATE and DELETE
            // commands from the select query. This needs a query over one table that returns a key
            // column.
            mybuilder = factory.CreateCommandBuilder();
          
            mybuilder.DataAdapter = myAdp;

            mySet = new DataSet();
            
            dt = new DataTable();
        }

        /// <summary>
        /// Leaves the adapter, builder, data set and table null, so getdatatable and save need the
        /// constructor that takes a query.
        /// </summary>
        public DataBase()
        {
            factory = DbProviderFactories.GetFactory(ServiceManager.DataConnects.ProviderName);
            MyCon = factory.CreateConnection();
            MyCon.ConnectionString = ServiceManager.DataConnects.ADOConnectString;
        }


        /// <summary>
        /// 保存
        /// </summary>
        public void save()
        {
            // Writes every added, changed or deleted row in dt back through the builder's
            // commands; Update opens and closes the connection itself if it is closed.
            myAdp.Update(dt);
            // The object is released after saving, so it cannot be filled or saved again.
            Dispose();
        }
        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {

            // Disposes each member that exists; members that the parameterless constructor never
            // created stay null and are skipped.
            if (MyCon != null) MyCon.Dispose();

            if (myCommand != null) myCommand.Dispose();

            if (myAdp != null) myAdp.Dispose();

            if (mySet != null) mySet.Dispose();

            if (mybuilder != null) mybuilder.Dispose();

            if (dt != null) dt.Dispose();

        }
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public DataTable getdatatable()
        {
            try
            {
                // Fill opens the connection itself when it is closed and appends rows to dt, so a
                // second call adds the query's rows again unless dt is cleared.
                myAdp.Fill(dt);
            }
            catch (Exception ex)
            {
                // Only the message is kept, so callers see a plain Exception rather than the
                // provider's exception type.
                throw new Exception(ex.Message);
            }
            finally
            {
                Close();
            }

            return dt;
        }

        /// <summary>
        /// 连接数据库
        /// </summary>
        public bool Open()
        {
            try
            {
                // Opens only from Closed; an already open connection is left as it is and still
                // reports true.
                if (MyCon.State == ConnectionState.Closed)
                    MyCon.Open();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        public bool Close()
        {
            try
            {
                // Closing is skipped unless the connection is Open, which makes the extra Close
                // calls in the finally blocks harmless.
                if (MyCon.State == ConnectionState.Open)
                    MyCon.Close();
                return true;
            }
            catch
            {
                // A failure to close is turned into false rather than thrown.
                return false;
            }
        }

        /// <summary>
        /// 执行sql  insert,update,delete 
        /// </summary>
        /// <param name="sql"></param>
        public bool ExecuteSql(string sql)
        {
            try
            {
                Open();
                // Each call makes a new command in myCommand; the previous one is not disposed
                // until Dispose.
                myCommand = factory.CreateCommand();

                myCommand.Connection = MyCon;

                myCommand.CommandText = sql;
                myCommand.ExecuteNonQuery();
                Close();

                return true;
            }
            catch (Exception ex)
            {
               
                 // The error is shown to the user here and the method returns false instead of
                 // throwing.
                 MsgBox.ShowErrorDialog(ex);

             
               
                return false;
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// 执行带参数的sql
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="cpList"></param>
        public bool ExecuteSql(string sql,List<CustomerParameter> cpList)
        {
            try
            {
                Open();
                myCommand = factory.CreateCommand();

                myCommand.Connection = MyCon;

                myCommand.CommandText = sql;
                foreach (CustomerParameter c in cpList)
                {
                    DbParameter param = myCommand.CreateParameter();
                    param.DbType = c.ParaMeterDbType;
                    // A length of 0, which is the default for the struct, leaves Size to the
                    // provider.
                    if (c.ParameterLength != 0)
                    {
                        param.Size = c.ParameterLength;
                    }
                    param.ParameterName = c.ParameterName;
                    param.Value = c.ParameterValue;
                    // Output values end up in these provider parameters, not in the
                    // CustomerParameter structs that the caller passed.
                    param.Direction = c.Direction;
                    myCommand.Parameters.Add(param);
                }
                
                myCommand.ExecuteNonQuery();
                Close();

                return true;
            }
            catch (Exception ex)
            {

                MsgBox.ShowErrorDialog(ex);



                return false;
            }
            finally
            {
                Close();
            }
        }

     

        /// <summary>
        /// 判断
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int GetCount(string sql)
        {
            try
            {
                Open();
                myCommand = factory.CreateCommand();

                myCommand.Connection = MyCon;

                myCommand.CommandText = sql;

                using (DbDataReader reader = myCommand.ExecuteReader())
                {
                    // Only checks whether any row exists: a query returning 3 rows gives 1, and an
                    // empty result gives -1.
                    if (reader.HasRows) return 1;
                }

                return -1;
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorDialog(ex);
                // Errors also give -1, so a caller cannot tell a failed query from an empty one.
                return -1;
            }
            finally
            {
                Close();
            }
        }





        /// <summary>
        /// 执行sql并返回ID
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool ExecuteSqlReturnID(string sql,ref int id)
        {
            try
            {
                Open();

                myCommand = factory.CreateCommand();

                myCommand.Connection = MyCon;

                myCommand.CommandText = sql;

                // The first column of the first row becomes the id; Convert.ToInt32 turns a null
                // result, meaning no rows, into 0.
                id = Convert.ToInt32(myCommand.ExecuteScalar());

                Close();

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// 在一个事务中执行多个sql
        /// </summary>
        /// <param name="strSQLs">字符串数组</param>
        /// <returns>是否执行成功</returns>
        public bool ExecuteSqls(List<string> strSQLs)
        {      
            myCommand = factory.CreateCommand();
            // A timeout of 0 lets each statement run with no time limit.
            myCommand.CommandTimeout = 0;
            // A null list returns false without opening a connection. An empty list commits an
            // empty transaction and returns true.
            if (strSQLs != null)
            {
                int count = strSQLs.Count;

                Open();
                DbTransaction transaction = MyCon.BeginTransaction();
                try
                {  
                    myCommand.Connection = MyCon;  // 这行也是必不可少的，若不加上则commond的connection属性就没有初始化。
                    myCommand.Transaction = transaction;
                    foreach (string strSQL in strSQLs)
                    {
                        // Blank and null entries are skipped, so they do not break the
                        // transaction.
                        if (strSQL != "" && strSQL != null)
                        {                           
                            myCommand.CommandText = strSQL;
                            myCommand.ExecuteNonQuery();
                        }
                    }
                    // The commit is reached only after every statement has succeeded, so the batch
                    // is applied in full or, through the rollback below, not at all.
                    transaction.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    // Undoes every statement already run in this batch before the exception is
                    // passed on.
                    transaction.Rollback();
                    throw ex;
                }
                finally
                {
                    myCommand.Dispose();
                    Close();
                }
            }
            else
                return false;
        }

        /// <summary>
        /// 获得表数据
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataSet GetDataSet(string sql)
        {
            try
            {
                // Each call fills a new data set through an adapter of its own, so getdatatable and
                // save keep the adapter and query built by the constructor.
                DbDataAdapter myAdp = factory.CreateDataAdapter();

                myAdp.SelectCommand = factory.CreateCommand();

                myAdp.SelectCommand.CommandText = sql;

                myAdp.SelectCommand.Connection = MyCon;

                // Replaces the shared mySet, so a data set returned by an earlier call is no
                // longer the one this object holds.
                mySet = new DataSet();

                myAdp.Fill(mySet);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                Close();
            }
            return mySet;
        }


        /// <summary>
        /// 获得表数据与存储过程
        /// </summary>
        /// <param name="sqlName"></param>
        /// <param name="cpList"></param>
        /// <returns></returns>
        public DataSet GetDataSetSP(string sqlName, List<CustomerParameter> cpList)
        {
            try
            {
                DbDataAdapter myAdp = factory.CreateDataAdapter();

                myAdp.SelectCommand = factory.CreateCommand();

                myAdp.SelectCommand.CommandText = sqlName;

                // The command text is the procedure's name, not SQL.
                myAdp.SelectCommand.CommandType = CommandType.StoredProcedure;

                // Allows up to 300 seconds, unlike ExecuteSql, which keeps the provider's default
                // timeout.
                myAdp.SelectCommand.CommandTimeout = 300;

                //增加参数
                foreach (CustomerParameter c in cpList)
                {
                    DbParameter param = factory.CreateParameter();

                    // A parameter named exactly "result" is built as an Oracle cursor parameter,
                    // which brings the procedure's returned rows back into the data set; the
                    // parameter created just above is then discarded.
                    if (c.ParameterName == "result")
                    {
                        OracleParameter NP = new OracleParameter();

                        NP.OracleType = OracleType.Cursor;

                        NP.ParameterName = c.ParameterName;

                        NP.Value = c.ParameterValue;

                        NP.Direction = c.Direction;

                        NP.Size = c.Size;

                        param = NP;

                    }
                    else
                    {

                        param.DbType = c.ParaMeterDbType;

                        param.ParameterName = c.ParameterName;

                        param.Value = c.ParameterValue;

                        param.Direction = c.Direction;

                        // Size is always taken from Size here, while ExecuteSql reads
                        // ParameterLength instead.
                        param.Size = c.Size;
                    }

                    myAdp.SelectCommand.Parameters.Add(param);
                }
                myAdp.SelectCommand.Connection = MyCon;

                mySet = new DataSet();

                myAdp.Fill(mySet);

                return mySet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Close();
            }
        }   


        /// <summary>
        /// 从数据库表中取得一个常用值
        /// </summary>
        public string GetzdValue(string Hsql)
        {
            string einvalue = "";
            mySet = GetDataSet(Hsql);
            // Uses only the first table and the first cell of its first row; any other rows and
            // columns are ignored.
            if (mySet.Tables[0].Rows.Count > 0)
            {
                // The value is trimmed, so a stored "  A " comes back as "A"; a database null
                // gives an empty string.
                einvalue = mySet.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
            {
                einvalue = "";
            }
            Close();
            return einvalue;
        }
        

    }


    /// <summary>
    /// 客户自定义参数
    /// </summary>
    public struct CustomerParameter
    {
        /// <summary>
        /// 参数名称
        /// </summary> 
        public string ParameterName { get; set; }

        /// <summary>
        /// 定义参数的DbType
        /// </summary> 
        public DbType ParaMeterDbType { get; set; }

        /// <summary>
        /// 参数值
        /// </summary>
        public object ParameterValue { get; set; }

        /// <summary>
        /// 参数长度
        /// </summary>
        public int ParameterLength { get; set; }

        /// <summary>
        /// 参数方向
        /// </summary>
        public ParameterDirection Direction { get; set; }


        /// <summary>
        /// Read only by GetDataSetSP; ExecuteSql takes its size from ParameterLength.
        /// </summary>
        public int Size { get; set; }

    }

}
