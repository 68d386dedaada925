using System.Data;

namespace Services.Util
{
    /// <summary>
    /// 分页数据
    /// </summary>
    public class PagerTable
    {
        public DataTable DataSource { get; set; }

        /// <summary>
        /// 总记录数
        /// </summary>
        public int TotalCount { get; set; }
    }
}
