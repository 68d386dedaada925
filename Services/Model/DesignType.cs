using System.Collections.Generic;

namespace Services.Model
{
    /// <summary>
    /// 本地分类
    /// </summary>
    public class DesignType
    {
        public DesignType()
        {
            F_ID = "";
            F_Name = "";
            F_Order = "";
            ChildRen = new Dictionary<string, DesignItem>();
        }

        public string F_ID { get; set; }

        public string F_Name { get; set; }

        public string F_Order { get; set; }

        public Dictionary<string, DesignItem> ChildRen { get; set; }
    }
}
