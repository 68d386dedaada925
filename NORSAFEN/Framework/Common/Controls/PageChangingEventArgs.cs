namespace Framework.Common.Controls
{
    using System.Windows;

    /// <summary>
    /// 分页属性变化的时候跳出另外一个页签
    /// </summary>
    public class PageChangingEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// 获取或者设置旧的页码
        /// </summary>
        public int OldPageIndex { get; set; }

        /// <summary>
        /// 获取或者设置新的页码
        /// </summary>
        public int NewPageIndex { get; set; }

        /// <summary>
        /// 是否取消跳转分页
        /// </summary>
        public bool IsCancel { get; set; }
    }
}
