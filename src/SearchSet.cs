using System;



namespace DataBaseManager
{
    /// <summary>
    /// 检索条件
    /// </summary>
    public class SearchSet
    {
        /// <summary>
        /// 起始公开年份，null 表示不限
        /// </summary>
        public int? FromYear { get; set; }

        /// <summary>
        /// 截止公开年份，null 表示不限
        /// </summary>
        public int? ToYear { get; set; }

        /// <summary>
        /// The WHERE clause over PATENTS for the year range, with a space before and after it, or ""
        /// when no year is set. Only the whole-number years go into it, since Form5's SQL takes no
        /// parameters.
        /// </summary>
        /// <returns></returns>
        public string WHERE_QUERY()
        {
            string where = "";
            if (FromYear != null)
            {
                where = "Year([PublicationDate]) >= " + FromYear;
            }
            if (ToYear != null)
            {
                where += (where == "" ? "" : " AND ") + "Year([PublicationDate]) <= " + ToYear;
            }
            return where == "" ? "" : " WHERE (" + where + ") ";
        }
    }
}
