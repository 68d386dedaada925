/*
 * A window that can be dragged by its grid, takes a background brush through MyBackGround, and is
 * hidden rather than closed by its close button.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;

namespace NORSAFEN.WebBrowse
{
    /// <summary>
    /// Window3.xaml 的交互逻辑
    /// </summary>
    public partial class Window3 : Window
    {
        public Window3()
        {
            InitializeComponent();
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

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Hide keeps the window instance, so it can be shown again later, whereas calling Show
            // after Close would throw.
            this.Hide();
        }
    }
}
