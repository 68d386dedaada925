/*
 * One row of the online tool list: DataBind fills it from a DataRow and switches it straight to
 * the installed view when LocalService already has the tool. Clicking the download image shows
 * table2 and starts DownLoadService on the row's F_Path. Progress and completion events are sent
 * to the UI thread through Dispatcher.Invoke. On completion, SettingService.Setup gets the row and
 * the file name, and Over switches the view back. The title handlers act only for tools that
 * LocalService contains, and they need DataBind to have set F_ID first.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NORSAFEN.Items;
using Services;
using Services.Util;
using System.Windows.Threading;

namespace NORSAFEN.HttpToolBox
{
    /// <summary>
    /// ToolBoxListItem.xaml 的交互逻辑
    /// </summary>
    public partial class ToolBoxListItem : UserControl
    {
        /// <summary>
        /// This is the row from the last DataBind; it supplies F_Path for the download and is
        /// passed to SettingService.Setup when the download finishes.
        /// </summary>
        DataRow m_Row;

        /// <summary>
        /// This is set only by DataBind; before that it is null, and the int.Parse calls in the
        /// title handlers would throw ArgumentNullException.
        /// </summary>
        public string F_ID
        {
            get;
            set;
        }

        public ToolBoxListItem()
        {
            InitializeComponent();
        }

        public void DataBind(DataRow row)
        {
            m_Row = row;

            F_ID = m_Row["F_ID"].ToString();

            txtTitle.Text = m_Row["F_Name"].ToString();

            txtDesc.Text = m_Row["F_Desc"].ToString();

            txtScores.Text = m_Row["F_Scores"].ToString() + "分";

            // F_Size divided by 1024 is shown with two decimals, so 2048 displays as 2KB.
            txtLoadCount.Text = DecimalRoundUtil.Round(double.Parse(m_Row["F_Size"].ToString()) / 1024, 2) + "KB";

            // The icon address is a fixed base plus the F_Ico file name, and the image is loaded
            // from that absolute Uri.
            string url = "http://tool.example/Files/" + m_Row["F_Ico"].ToString();

            ImgIco.Source = new BitmapImage(new Uri(url));

            // A tool that is already present locally is shown in its finished state right away.
            if (Services.LocalService.Instance.ContainsKey(int.Parse(F_ID)))
            {
                Over();
            }
        }

        /// <summary>
        /// Work goes through Dispatcher.Invoke so that Over can be called from DataBind and from
        /// the download completion handler alike; Invoke blocks the caller until the UI thread runs
        /// it at Background priority.
        /// </summary>
        public void Over()
        {
            this.Dispatcher.Invoke(new Action(() =>
                {
                    table2.Visibility = Visibility.Collapsed;
                    table1.Visibility = Visibility.Visible;
                    BtnLoadDown.Visibility = Visibility.Collapsed;
                    txtStatus.Visibility = Visibility.Visible;
                }), DispatcherPriority.Background, null);
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // The row is highlighted light grey on hover, and MouseLeave sets it back to white.
            this.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xF7, 0xF7, 0xF7));
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF));
        }

        private void BtnLoadDown_MouseEnter(object sender, MouseEventArgs e)
        {
            BtnLoadDown.Source = new BitmapImage(new Uri("pack://application:,,,/HttpToolBox/Image/down1.png", UriKind.RelativeOrAbsolute));
        }

        private void BtnLoadDown_MouseLeave(object sender, MouseEventArgs e)
        {
            BtnLoadDown.Source = new BitmapImage(new Uri("pack://application:,,,/HttpToolBox/Image/down.png", UriKind.RelativeOrAbsolute));
        }

        private void BtnLoadDown_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // table2 stays visible while the download runs, until Over switches back to table1.
            table1.Visibility = Visibility.Collapsed;
            table2.Visibility = Visibility.Visible;

            DownLoad.DownLoad(m_Row["F_Path"].ToString());
        }

        Services.DownLoadService _DownLoadService;
        /// <summary>
        /// The service is created on first use and both handlers are attached only then, so later
        /// downloads reuse it without adding the handlers twice.
        /// </summary>
        Services.DownLoadService DownLoad
        {
            get
            {
                if (_DownLoadService == null)
                {
                    _DownLoadService = new Services.DownLoadService();
                    _DownLoadService.DownLoadingDelgateEvent += new Services.DownLoadingDelgate(DownLoadingDelgateEvent);
                    _DownLoadService.DownLoadCompleteDelgateEvent += new Services.DownLoadCompleteDelgate(DownLoadCompleteDelgateEvent);
                }
                return _DownLoadService;
            }
        }

        void DownLoadingDelgateEvent(long max, long value, TimeSpan timespan)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The bar fills up to 122 units in proportion to the bytes received: 512 of 1024
                // gives width 61 and 50%, and a max of 0 gives 0.
                ProgressColorBar2.Width = max > 0 ? ((double)value / max) * 122 : 0;
                double progressvalue = max > 0 ? ((double)value / max) : 0;
                // The ratio is rounded to four places and then scaled to a percentage, so 0.123456
                // becomes 0.1235 and is shown as 12.35%.
                progressvalue = DecimalRoundUtil.Round(progressvalue, 4) * 100;
                ProgressNumber.Text = progressvalue.ToString() + "%";
                // The time span is elapsed seconds, so KB divided by it gives the average speed;
                // 2048 KB over 4 s shows 512KB, and a zero span skips the update.
                double speed = timespan.TotalSeconds;
                double span = value / 1024.0;
                if (speed != 0)
                {
                    SpeedNumber.Text = DecimalRoundUtil.Round(span / speed, 2).ToString() + "KB";
                }
            }), DispatcherPriority.Background, null);
        }

        void DownLoadCompleteDelgateEvent(string filename)
        {
            // The install record is written before Over, so the row already counts as local when
            // it switches to the finished view.
            Services.SettingService.Instance.Setup(m_Row, filename);
            //完成
            Over();
        }

        private void txtTitle_MouseEnter(object sender, MouseEventArgs e)
        {
            // Only tools that are present locally turn orange on hover, which marks the titles
            // that a click will open.
            if (Services.LocalService.Instance.ContainsKey(int.Parse(F_ID)))
            {
                this.txtTitle.Foreground = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0x67, 0x00));
            }
        }

        private void txtTitle_MouseLeave(object sender, MouseEventArgs e)
        {
            if (Services.LocalService.Instance.ContainsKey(int.Parse(F_ID)))
            {
                this.txtTitle.Foreground = new SolidColorBrush(Color.FromArgb(0xFF, 0x00, 0x00, 0x00));
            }
        }

        private void txtTitle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Services.LocalService.Instance.ContainsKey(int.Parse(F_ID)))
            {
                Services.LocalService.Instance.Open(int.Parse(F_ID));
            }
        }
    }
}
