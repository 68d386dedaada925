/*
 * Serves as a pop-up window that the main window shows and hides. Its background brush is set
 * through the write-only MyBackGround, and closing only hides it, so the main window reuses the
 * same instance. Clicking its image opens a URL that is fetched once from the data service and
 * then cached.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace NORSAFEN.WebBrowse
{
    using Services;
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class Window1 : Window
    {
        private string m_Url;
        public Window1()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        public Brush MyBackGround
        {
            set
            {
                this.skinbrush.Background = value;
            }
        }

        /// <summary>
        /// Hiding instead of closing keeps the instance reusable by MainWindow, which only
        /// recreates it when its field is null.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Uri link;
            if (Uri.TryCreate(this.Url, UriKind.Absolute, out link)
                && (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(link.AbsoluteUri);
            }
        }
        private string Url
        {
            get
            {
                // The value is cached after the first fetch, but a null result is fetched again on
                // the next click.
                if (this.m_Url == null)
                {
                    this.m_Url = DataService.Instance.GetURL(0);
                }
                return this.m_Url;
            }
        }
    }
}
