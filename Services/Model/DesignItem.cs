namespace Services.Model
{
    /// <summary>
    /// 分类下的工具或文件
    /// </summary>
    public class DesignItem
    {
        public DesignItem()
        {
            F_ID = "";
            F_Name = "";
            F_Path = "";
        }

        public string F_ID { get; set; }

        public string F_Name { get; set; }

        public string F_Path { get; set; }

        /// <summary>
        /// 是否下载的工具
        /// </summary>
        public bool IsGo { get; set; }
    }
}
