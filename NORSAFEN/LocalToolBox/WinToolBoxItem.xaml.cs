/*
 * Collects a category name and an integer sort order in a modal dialog. The caller should call
 * InitData to copy the main window's skin, show the dialog, and read Text and Order only when
 * ShowDialog returns true. OK only closes with true once both fields pass validation.
 */
using System;
using System.Windows;

namespace NORSAFEN.LocalToolBox
{
    /// <summary>
    /// WinToolBoxItem.xaml 的交互逻辑
    /// </summary>
    public partial class WinToolBoxItem : Window
    {
        /// <summary>
        /// Trimmed, so a name of only spaces counts as empty.
        /// </summary>
        public string Text
        {
            get { return txtName.Text.Trim(); }
        }
        public string Order
        {
            get { return txtOrder.Text.Trim(); }
        }
        public WinToolBoxItem()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Needs MainWindow.Instance to exist, since it reads that window's current skin brush.
        /// </summary>
        public void InitData()
        {
            BorderContainer.Background = MainWindow.Instance.CurrentBackground;
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
        private void btnSure_Click(object sender, RoutedEventArgs e)
        {
            // Each failed check shows its message and keeps the dialog open.
            if (string.IsNullOrEmpty(Text))
            {
                tipName.Text = "分类名称不能为空！";
                return;
            }
            if (string.IsNullOrEmpty(Order))
            {
                tipOrder.Text = "分类排序必须填写整数！";
                return;
            }
            Int32 i;
            // Empty and non-integer orders share one message, e.g. "3.5" fails here while " 7 "
            // passes because Order is trimmed.
            if (!Int32.TryParse(Order, out i))
            {
                tipOrder.Text = "分类排序必须填写整数！";
                return;
            }
            DialogResult = true;
            Close();
        }
        private void btnClose1_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
