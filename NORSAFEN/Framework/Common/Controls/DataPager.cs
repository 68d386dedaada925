namespace Framework.Common.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using BaseControl.DataPager;

    /// <summary>
    /// 分页：一页一个 PageButton
    /// </summary>
    public class DataPager : UserControl
    {
        public static readonly RoutedEvent PageChangingEvent = EventManager.RegisterRoutedEvent(
            "PageChanging", RoutingStrategy.Bubble, typeof(EventHandler<PageChangingEventArgs>), typeof(DataPager));

        public static readonly RoutedEvent PageChangedEvent = EventManager.RegisterRoutedEvent(
            "PageChanged", RoutingStrategy.Bubble, typeof(EventHandler<PageChangedEventArgs>), typeof(DataPager));

        /// <summary>
        /// 跳转之前，可取消
        /// </summary>
        public event EventHandler<PageChangingEventArgs> PageChanging
        {
            add { AddHandler(PageChangingEvent, value); }
            remove { RemoveHandler(PageChangingEvent, value); }
        }

        /// <summary>
        /// 跳转之后
        /// </summary>
        public event EventHandler<PageChangedEventArgs> PageChanged
        {
            add { AddHandler(PageChangedEvent, value); }
            remove { RemoveHandler(PageChangedEvent, value); }
        }

        private StackPanel m_Panel = new StackPanel() { Orientation = Orientation.Horizontal };
        private int m_PageIndex = 1;
        private int m_PageSize = 10;
        private int m_TotalCount;

        public DataPager()
        {
            this.Content = m_Panel;
        }

        /// <summary>
        /// 当前页，从 1 开始
        /// </summary>
        public int PageIndex
        {
            get { return m_PageIndex; }
            set { m_PageIndex = value; DataBind(); }
        }

        public int PageSize
        {
            get { return m_PageSize; }
            set { m_PageSize = value; DataBind(); }
        }

        public int TotalCount
        {
            get { return m_TotalCount; }
            set { m_TotalCount = value; DataBind(); }
        }

        private void DataBind()
        {
            m_Panel.Children.Clear();
            int pages = (m_TotalCount + m_PageSize - 1) / m_PageSize;
            for (int i = 1; i <= pages; i++)
            {
                PageButton button = new PageButton();
                button.PageIndex = i.ToString();
                button.Obj = i;
                button.FontWeight = i == m_PageIndex ? FontWeights.Bold : FontWeights.Normal;
                button.MouseLeftButtonUp += Button_MouseLeftButtonUp;
                m_Panel.Children.Add(button);
            }
        }

        private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            int page = (int)((PageButton)sender).Obj;
            PageChangingEventArgs changing = new PageChangingEventArgs() { RoutedEvent = PageChangingEvent, OldPageIndex = m_PageIndex, NewPageIndex = page };
            RaiseEvent(changing);
            if (!changing.IsCancel)
            {
                PageIndex = page;
                RaiseEvent(new PageChangedEventArgs() { RoutedEvent = PageChangedEvent, CurrentPageIndex = page });
            }
        }
    }
}
