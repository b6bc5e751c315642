using System;
using System.Configuration;



namespace Wit.Services
{
    /// <summary>
    /// 服务管理
    /// </summary>
    public class ServiceManager
    {
        /// <summary>
        /// 数据库连接，取自 App.config 中名为 DataConnects 的连接字符串
        /// </summary>
        public static DataConnect DataConnects = new DataConnect(ConfigurationManager.ConnectionStrings["DataConnects"]);
    }

    /// <summary>
    /// 数据库连接信息
    /// </summary>
    public class DataConnect
    {
        public DataConnect(ConnectionStringSettings settings)
        {
            ProviderName = settings.ProviderName;

            ADOConnectString = settings.ConnectionString;
        }

        /// <summary>
        /// 数据提供程序名称，DbProviderFactories 中注册的 invariant name
        /// </summary>
        public string ProviderName { get; set; }

        /// <summary>
        /// 连接字符串
        /// </summary>
        public string ADOConnectString { get; set; }
    }
}
