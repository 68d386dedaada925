/*
 * Borderless, draggable window that hides instead of closing. When its image is clicked, it opens
 * a web address fetched from DataService.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Services;

namespace NORSAFEN.WebBrowse
{
    /// <summary>
    /// Window2.xaml 的交互逻辑
    /// </summary>
    public partial class Window2 : Window
    {
        private String m_Url;
        public Window2()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is valid only while the left button is down, so the call is guarded.
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        public System.Windows.Media.Brush MyBackGround
        {
            set
            {
                this.skinbrush.Background = value;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Hiding keeps the window and its cached address for later reuse.
            Hide();
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Uri link;
            // Only absolute http or https addresses are handed to Process.Start, and anything
            // else, including null, is ignored.
            if (Uri.TryCreate(this.Url, UriKind.Absolute, out link)
                && (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(link.AbsoluteUri);
            }
        }

        private String Url
        {
            get
            {
                // The address is fetched once and cached, but a null result is fetched again on
                // the next access.
                if (m_Url == null)
                {
                    m_Url = DataService.Instance.GetURL(1);
                }
                return m_Url;
            }
        }
    }
}
