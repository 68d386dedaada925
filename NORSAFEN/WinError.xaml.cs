/*
 * Single shared error window that collects messages line by line. Closing is cancelled and turned
 * into a hide that clears the text, so Instance stays usable and the next batch of errors starts
 * empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace NORSAFEN
{
    /// <summary>
    /// WinError.xaml 的交互逻辑
    /// </summary>
    public partial class WinError : Window
    {
        private static WinError _Instance;
        public static WinError Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new WinError();
                }
                return _Instance;
            }
        }

        public WinError()
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Topmost = true;
            this.Owner = Application.Current.MainWindow;
            this.Closing += WinError_Closing;
        }

        private void WinError_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close keeps the window object alive for reuse through Instance.
            e.Cancel = true;
            this.textBox1.Text = "";
            this.Hide();

        }

        public void ErrorStr(String str)
        {
            // Each message is appended with a CRLF and builds up until the window is closed.
            this.textBox1.Text += str + "\r\n";
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Goes through Close so the Closing handler does the clearing and hiding.
            this.Close();
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
