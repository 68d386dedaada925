/*
 * Shows a paged, filtered and sorted list of online tools for the category picked elsewhere.
 * Category changes arrive through SystemDispatcher's ToolBoxItemSelectEvent, which resets the text
 * filter, the sort order and the page and then rebinds. The sort menu, the pager and the search
 * image each change m_Order or DataPager.PageIndex first and then call DataBind. DataBind fetches
 * one page from DataService and reuses ToolBoxListItem controls cached in
 * ToolBoxItemManager.TempItems by F_ID.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Framework.Common.Controls;
using NORSAFEN.Items;
using Services;
using System.Data;
using Services.Util;

namespace NORSAFEN.HttpToolBox
{
    /// <summary>
    /// ToolBoxList.xaml 的交互逻辑
    /// </summary>
    public partial class ToolBoxList : UserControl
    {
        public ToolBoxList()
        {
            InitializeComponent();

            // Every category selection reaches this control through this handler, so the list is
            // filled only after the first selection event.
            SystemDispatcher.Instance.ToolBoxItemSelectEvent += new SingleDelgate<Items.ToolBoxItem>(Instance_ToolBoxItemSelectEvent);
        }

        private void DefaultPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DefaultSelected.Text = "默认排行";

            m_Order = "F_Order";

            // The page goes back to 1 before rebinding, so the new sort order is shown from its
            // first row and not from the page that was open before.
            DataPager.PageIndex = 1;
            this.DataBind();
        }

        private void DownLoadSort_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DefaultSelected.Text = "下载排行";

            m_Order = "F_LoadCount";

            DataPager.PageIndex = 1;
            this.DataBind();
        }

        private void PanelOrder_MouseLeave(object sender, MouseEventArgs e)
        {
            // The sort menu is opened by clicking BtnGridOrder and closes as soon as the mouse
            // leaves it.
            PanelOrder.Visibility = Visibility.Collapsed;
        }

        private void BtnGridOrder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PanelOrder.Visibility = Visibility.Visible;
        }

        private void BtnGridOrder_MouseEnter(object sender, MouseEventArgs e)
        {
            // On hover the button background is swapped for a second image, and MouseLeave puts
            // the first one back.
            BitmapImage bitmap = new BitmapImage(new Uri("pack://application:,,,/HttpToolBox/Image/order1.png",UriKind.RelativeOrAbsolute));
            ImageBrush imgBrush = new ImageBrush(bitmap);
            BtnGridOrder.Background = imgBrush;
        }

        private void BtnGridOrder_MouseLeave(object sender, MouseEventArgs e)
        {
            BitmapImage bitmap = new BitmapImage(new Uri("pack://application:,,,/HttpToolBox/Image/order0.png", UriKind.RelativeOrAbsolute));
            ImageBrush imgBrush = new ImageBrush(bitmap);
            BtnGridOrder.Background = imgBrush;
        }

        /// <summary>
        /// m_Order is the sort key passed to GetFilterList, and m_Type is the category id, which
        /// stays empty when the selected item has no data row.
        /// </summary>
        string m_Order = "F_Order";
        string m_Type = "";
        void Instance_ToolBoxItemSelectEvent(ToolBoxItem t)
        {
            m_Type = "";

            // An item without a Row takes its title and count from the item itself and queries
            // with an empty type.
            if (t.Row == null)
            {
                m_Type = "";
                txttitle.Text = t.Title;
                txtcount.Text = t.Count.ToString();
            }
            else
            {
                m_Type = t.Row["F_ID"].ToString();
                txttitle.Text = t.Row["F_Name"].ToString();
                txtcount.Text = t.Count.ToString();
            }

            // The old search text is cleared so that it does not narrow the new category.
            txtFilter.Text = "";
            //初始化显示
            this.DefaultSelected.Text = "默认排行";
            m_Order = "F_Order";

            DataPager.PageIndex = 1;
            this.DataBind();
        }

        public void DataBind()
        {
            string filter = txtFilter.Text.Trim();

            // The list is emptied before the query, so a null result leaves it blank while the
            // pager total and txtcount keep their old values.
            List.Children.Clear();

            // The offset is PageSize * (PageIndex - 1); with PageSize 10 and PageIndex 3 the query
            // skips 20 rows and returns up to 10.
            PagerTable table = DataService.Instance.GetFilterList(m_Type, m_Order, filter, DataPager.PageSize * (DataPager.PageIndex - 1), DataPager.PageSize);

            if (table == null)
                return;
            DataPager.TotalCount = table.TotalCount;

            DataTable user = table.DataSource;
            // The count from the selected item is replaced by the total number of rows that match
            // the query.
            txtcount.Text = table.TotalCount.ToString();
            foreach (DataRow row in user.Rows)
            {
                ToolBoxListItem item = null;
                int F_ID = int.Parse(row["F_ID"].ToString());

                // Controls are cached by F_ID across pages and categories, so each tool's control
                // is built and bound once and keeps the row and the download view it already has.
                if (ToolBoxItemManager.TempItems.ContainsKey(F_ID))
                {
                    item = ToolBoxItemManager.TempItems[F_ID];
                }
                else
                {
                    item = new ToolBoxListItem();
                    item.DataBind(row);
                    ToolBoxItemManager.TempItems.Add(F_ID, item);
                }
                List.Children.Add(item);
            }
        }

        private void DataPager_PageChanging(object sender, Framework.Common.Controls.PageChangingEventArgs e)
        {
            // The pager reports the requested page in NewPageIndex; it is stored before the rebind
            // so that the offset uses it.
            DataPager.PageIndex = e.NewPageIndex;
            this.DataBind();
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The search image reruns the query with the current filter text, starting from page
            // 1.
            DataPager.PageIndex = 1;
            this.DataBind();
        }
    }
}
