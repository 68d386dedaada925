using NORSAFEN.Items;
using Services.Model;

namespace NORSAFEN
{
    public delegate void SingleDelgate<T>(T t);

    /// <summary>
    /// Hands the choices of one view on to the views that show them.
    /// </summary>
    public class SystemDispatcher
    {
        private static SystemDispatcher _Instance;
        public static SystemDispatcher Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new SystemDispatcher();
                return _Instance;
            }
        }

        /// <summary>
        /// 选择服务器分类
        /// </summary>
        public event SingleDelgate<ToolBoxItem> ToolBoxItemSelectEvent;
        public void ToolBoxItemSelect(ToolBoxItem item)
        {
            if (ToolBoxItemSelectEvent != null)
                ToolBoxItemSelectEvent(item);
        }

        /// <summary>
        /// 选择本地分类：null 为下载工具，否则为 DesignType
        /// </summary>
        public event SingleDelgate<object> LocalToolBoxItemSelectEvent;
        public void LocalToolBoxItemSelect(object type)
        {
            if (LocalToolBoxItemSelectEvent != null)
                LocalToolBoxItemSelectEvent(type);
        }

        /// <summary>
        /// 删除工具
        /// </summary>
        public event SingleDelgate<ToolList> DeleteToolBoxItemEvent;
        public void DeleteToolBoxItem(ToolList list)
        {
            if (DeleteToolBoxItemEvent != null)
                DeleteToolBoxItemEvent(list);
        }
    }
}
