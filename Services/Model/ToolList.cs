namespace Services.Model
{
    /// <summary>
    /// 已下载的工具
    /// </summary>
    public class ToolList
    {
        public ToolList()
        {
            F_Name = "";
            F_Desc = "";
            F_EXENAME = "";
            F_ICONAME = "";
            F_Path = "";
        }

        public int F_TypeID { get; set; }

        public int F_ID { get; set; }

        public string F_Name { get; set; }

        public string F_Desc { get; set; }

        public string F_EXENAME { get; set; }

        public string F_ICONAME { get; set; }

        public string F_Path { get; set; }

        public double F_Version { get; set; }

        public double F_Size { get; set; }

        public bool IsGo { get; set; }
    }
}
