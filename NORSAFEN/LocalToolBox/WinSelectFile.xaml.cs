/*
 * A window for picking a local file and naming it. btnSelect opens a file dialog, fills the path
 * and fills the name only if it is still empty. btnSure checks that the name and the path are
 * non-empty and that the file exists, then sets DialogResult to true. A ShowDialog caller can then
 * read TxtName and TxtPath. The window is dragged by its grid, and MyBackGround sets the
 * background of the skin panel.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;

namespace NORSAFEN.LocalToolBox
{
    /// <summary>
    /// WinSelectFile.xaml 的交互逻辑
    /// </summary>
    public partial class WinSelectFile : Window
    {
        public WinSelectFile()
        {
            InitializeComponent();
        }
             
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 鼠标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // DragMove throws InvalidOperationException unless the left button is down, which
                // this check guarantees.
                this.DragMove();
            }
        }
        /// <summary>
        /// 背景显示
        /// </summary>
        public Brush MyBackGround
        {
            set
            {
                this.skinbrush.Background = value;
            }
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = "c:\\";//注意这里写路径时要用c:\\而不是c:\ 
            dialog.Filter = "文本文件|*.txt|可运行文件|*.exe|所有文件|*.*";
            dialog.RestoreDirectory = true;
            // FilterIndex is 1-based, so the text-file filter is selected first.
            dialog.FilterIndex = 1;

            // Cancelling the dialog returns false and leaves both fields as they were.
            if ((bool)dialog.ShowDialog())
            {
                string filename = dialog.FileName;
                FileInfo fi = new FileInfo(filename);
                string name = fi.Name;
                // A name the user already typed is kept; only an empty name takes the file name.
                if (string.IsNullOrEmpty(this.txtName.Text.Trim()))
                {
                    this.txtName.Text = name;
                }
                this.txtPath.Text = filename;
            }
        }

        public string TxtName
        {
            get
            {
                return this.txtName.Text.Trim();
            }
        }

        public string TxtPath
        {
            get
            {
                return this.txtPath.Text.Trim();
            }
        }

        private void btnSure_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(TxtName))
            {
                MessageBox.Show("名称不能为空！");
                return;
            }

            if (string.IsNullOrEmpty(TxtPath))
            {
                MessageBox.Show("路径不能为空！");
                return;
            }

            if (!File.Exists(TxtPath))
            {
                MessageBox.Show("路径不存在！");
                return;
            }

            // Setting DialogResult works only on a window opened with ShowDialog, and it ends that
            // ShowDialog call with true.
            this.DialogResult = true;

            this.Close();
        }
    }
}
