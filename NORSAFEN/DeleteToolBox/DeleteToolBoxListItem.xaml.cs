/*
 * Shows one installed tool as a row in the delete list and removes it on request. DataBind fills
 * the row's text and icon from a ToolList and keeps that record. Delete uses the stored record to
 * drop the tool from LocalService, ToolBoxItemManager.TempItems and, for IsGo tools, the
 * DesignService tree, and then reports it to SystemDispatcher. The title handlers act only while
 * LocalService still holds the tool's id. DataBind must run before any of these, because they read
 * the stored record or parse F_ID.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NORSAFEN.HttpToolBox;
using Services;
using Services.Model;
using Services.Util;

namespace NORSAFEN.DeleteToolBox
{
    /// <summary>
    /// DeleteToolBoxListItem.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteToolBoxListItem : UserControl
    {
        public DeleteToolBoxListItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Holds the id as text, and the title handlers parse it back with int.Parse, so it stays
        /// null and parsing fails until DataBind sets it.
        /// </summary>
        public string F_ID { get; set; }
        private ToolList m_List { get; set; }
        public void DataBind(ToolList list)
        {
            this.m_List = list;
            F_ID = list.F_ID.ToString();
            txtTitle.Text = list.F_Name;
            txtDesc.Text = list.F_Desc;
            txtScores.Text = "版本:" + list.F_Version;
            // Size is divided by 1024.0 and rounded to two places, so 1536 gives 1.5 with a KB
            // suffix.
            txtLoadCount.Text = DecimalRoundUtil.Round(list.F_Size / 1024.0, 2) + "KB";

            // The icon is read from the tool's F_Path folder under Data, beside the executable, by
            // its F_ICONAME file name.
            String imagesAddress = AppDomain.CurrentDomain.BaseDirectory + "Data/" + list.F_Path + "/" + list.F_ICONAME;
            ImgIco.Source = ImageUtil.GetImage(imagesAddress);
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            Background = new SolidColorBrush(Color.FromArgb(255, 247, 247, 247));
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {

            Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        }

        private void BtnLoadDown_MouseEnter(object sender, MouseEventArgs e)
        {
            // Swaps in the hover version of the delete icon, and MouseLeave restores the normal
            // one.
            BtnLoadDown.Source = new BitmapImage(new Uri("pack://application:,,,/DeleteToolBox/Image/delete1.png", UriKind.RelativeOrAbsolute));
        }

        private void BtnLoadDown_MouseLeave(object sender, MouseEventArgs e)
        {
            BtnLoadDown.Source =
                new BitmapImage(new Uri("pack://application:,,,/DeleteToolBox/Image/delete.png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsCheck { get { return chk.IsChecked == true; } }

        public void Delete()
        {
            LocalService.Instance.Remove(this.m_List.F_ID);
            ToolBoxItemManager.TempItems.Remove(this.m_List.F_ID);
            // Only IsGo tools are looked up in the design tree, and removal there is skipped
            // unless both the item and its parent type are found by id.
            if (this.m_List.IsGo)
            {
                DesignItem item = DesignService.Instance.GetItem(this.m_List.F_ID.ToString());
                DesignType type = DesignService.Instance.GetParentType(this.m_List.F_ID.ToString());
                if (item != null && type != null)
                {
                    DesignService.Instance.RemoveChild(type, item);
                }
            }


            SystemDispatcher.Instance.DeleteToolBoxItem(this.m_List);
        }

        private void BtnLoadDown_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Deletion runs only after the user answers Yes in the confirmation dialog.
            if (MessageBox.Show("是否确认删除此工具", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Delete();
            }
        }

        private void txtTitle_MouseEnter(object sender, MouseEventArgs e)
        {
            // The title turns orange only for tools LocalService still holds, and the leave
            // handler resets it to black under the same check.
            if (LocalService.Instance.ContainsKey(int.Parse(F_ID)))
            {
                txtTitle.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 103, 0));
            }
        }

        private void txtTitle_MouseLeave(object sender, MouseEventArgs e)
        {
            if (LocalService.Instance.ContainsKey(int.Parse(F_ID)))
            {
                txtTitle.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            }
        }

        private void txtTitle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (LocalService.Instance.ContainsKey(int.Parse(F_ID)))
            {
                // The click opens the tool only while LocalService still holds it and otherwise
                // does nothing.
                LocalService.Instance.Open(int.Parse(F_ID));
            }
        }
    }
}
