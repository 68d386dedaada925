/*
 * Builds the local toolbox sidebar: a title, a separator, a fixed download-tools entry, one entry
 * per DesignType from DesignService, and an add button. Every add or delete rebuilds the whole
 * list through InitControl, which also reselects the download entry. Clicking an entry moves the
 * selection to it and passes its Tag to SystemDispatcher. That Tag is null for the download entry
 * and the DesignType for the others.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using NORSAFEN.Items;
using Services;
using Services.Model;

namespace NORSAFEN.LocalToolBox
{
    /// <summary>
    /// LocalContainer.xaml 的交互逻辑
    /// </summary>
    public partial class LocalContainer : UserControl
    {
        public LocalContainer()
        {
            InitializeComponent();
            InitControl();
        }

        //控制初始化
        void InitControl()
        {
            // Clearing first lets InitControl run again after adds and removes without duplicating
            // children.
            this.box.Children.Clear();
            ToolBoxTitle title = new ToolBoxTitle();
            title.Title = "我的工具";
            title.Ico = new BitmapImage(new Uri("../Skin/bg/ico1.png", UriKind.Relative));
            this.box.Children.Add(title);


            ToolBoxItemSplit spt = new ToolBoxItemSplit();
            this.box.Children.Add(spt);

            int count = LocalService.Instance.GetList().Count;


            //下载目录
            ToolBoxItem item = new ToolBoxItem();
            item.MouseLeftButtonDown += new MouseButtonEventHandler(item_MouseLeftButtonDown);
            item.Title = "下载工具";
            // Tag also stays unset, so selecting this entry passes null to SystemDispatcher.
            item.Row = null;
            item.Desc = count + "";
            item.Count = count;
            this.box.Children.Add(item);
            // Calling the click handler directly makes this entry the selected one after every
            // rebuild; the null event args are never read.
            item_MouseLeftButtonDown(item, null);


            foreach (DesignType type in DesignService.Instance.GetList())
            {

                ToolBoxItem temp = new ToolBoxItem();
                temp.MouseLeftButtonDown += new MouseButtonEventHandler(item_MouseLeftButtonDown);
                temp.Title = type.F_Name;
                temp.Count = type.ChildRen.Count();
                temp.Desc = temp.Count + "";
                temp.Tag = type;
                // Each category gets a right-click menu whose delete item removes it by F_ID and
                // then rebuilds the list.
                temp.ContextMenu = GetContextMenu(type);
                this.box.Children.Add(temp);
            }
            ToolBoxAdd itemAdd = new ToolBoxAdd();
            itemAdd.MouseLeftButtonDown+=new MouseButtonEventHandler(itemAdd_MouseLeftButtonDown);
            this.box.Children.Add(itemAdd);
        }

        public ContextMenu GetContextMenu(DesignType type)
        {
            ContextMenu contextMenu=new ContextMenu ();
            MenuItem removeMenu = new MenuItem();
            removeMenu.Header = "删除";
            removeMenu.Tag = type;
            removeMenu.Click += ((sender, e) => {
                if (MessageBox.Show("是否确认删除此分类", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DesignService.Instance.Remove(type.F_ID);
                    InitControl();
                }
            });
            contextMenu.Items.Add(removeMenu);
            return contextMenu;
        }



        void itemAdd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var win = new WinToolBoxItem();
            win.InitData();
            var dlgResult = win.ShowDialog();
            if (dlgResult.HasValue && dlgResult.Value)
            {
                DesignType type = new DesignType();
                type.F_Name = win.Text;
                type.F_Order = win.Order;
                // The id is the current time down to milliseconds; FFF drops trailing zero digits,
                // so the string can be shorter than 17 characters.
                type.F_ID = DateTime.Now.ToString("yyyyMMddHHmmssFFF");
                DesignService.Instance.Add(type);
                InitControl();
            }

        }


        private ToolBoxItem CurrentItem;
        /// <summary>
        /// Deselects the previous entry before selecting the sender, so at most one entry in this
        /// container shows the selected style.
        /// </summary>
        void item_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.CurrentItem != null)
            {
                this.CurrentItem.Selected = false;
            }

            ToolBoxItem item = sender as ToolBoxItem;
            this.CurrentItem = item;
            this.CurrentItem.Selected = true;

            SystemDispatcher.Instance.LocalToolBoxItemSelect(item.Tag);
        }

        /// <summary>
        /// Re-sends the current entry's Tag to SystemDispatcher without changing the selection.
        /// </summary>
        public void Refresh()
        {
            SystemDispatcher.Instance.LocalToolBoxItemSelect(this.CurrentItem.Tag);
        }
    }
}
