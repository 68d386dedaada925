/*
 * List row for a tool that has an update: DataBind fills the title, description, version, size and
 * icon from a ToolList and a DataRow. Clicking the download image calls RunDownLoad, which swaps
 * table1 for the progress panel table2 and starts a lazily created DownLoadService on the row's
 * F_Path. Progress events update the bar, percent and speed. Completion passes the row, file name
 * and list to SettingService.Update, then Over restores table1 and swaps the button for the status
 * text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Data;
using Services;
using Services.Util;

namespace NORSAFEN.UpdateToolBox
{
    /// <summary>
    /// Interaction logic for UpdateToolBoxListItem.xaml
    /// </summary>
    public partial class UpdateToolBoxListItem : UserControl
    {

        /// <summary>
        /// Created on first use by the DownLoad property, which also subscribes the progress and
        /// completion handlers.
        /// </summary>
        private DownLoadService _DownLoadService;

        public UpdateToolBoxListItem()
        {
            InitializeComponent();
        }

        public string F_ID { get; set; }

        private Services.Model.ToolList m_List { get; set; }

        private System.Data.DataRow m_Row { get; set; }

        public void DataBind(Services.Model.ToolList list, DataRow row)
        {
            this.m_List = list;
            this.m_Row = row;

                // Kept as a string; the title handlers parse it back to int for LocalService
                // lookups.
                F_ID = list.F_ID + "";
                this.txtTitle.Text = list.F_Name;
                this.txtDesc.Text = list.F_Desc;

                this.txtScores.Text = "更新版本:" + m_Row["F_Version"];
                // F_Size is divided by 1024 and passed to DecimalRoundUtil.Round with 2, e.g. 2560
                // becomes 2.5 before rounding, then shown with a KB suffix.
                this.txtLoadCount.Text = DecimalRoundUtil.Round(double.Parse(m_Row["F_Size"] + "") / 1024, 2) + "KB";


                // The icon is read from Data/F_Path/F_ICONAME under the application base
                // directory.
                string imagePath = System.AppDomain.CurrentDomain.BaseDirectory.ToString() + "Data/" + list.F_Path + "/" + list.F_ICONAME;
                this.ImgIco.Source = ImageUtil.GetImage(imagePath);
        }

        public void Over()
        {
            // Going through the dispatcher at Background priority lets callers on any thread reach
            // the controls on the UI thread.
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.table2.Visibility = Visibility.Hidden;
                this.table1.Visibility = Visibility.Visible;

                this.BtnLoadDown.Visibility = Visibility.Hidden;
                this.txtStatus.Visibility = Visibility.Visible;

            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Background = new SolidColorBrush(Color.FromArgb(255, 247, 247, 247));
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        }



        /// <summary>
        /// 下载鼠标放上去
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLoadDown_MouseEnter(object sender, MouseEventArgs e)
        {
            this.BtnLoadDown.Source = new BitmapImage(new Uri("pack://application:,,,/HttpToolBox/Image/update1.png", UriKind.RelativeOrAbsolute));
        }

        private void BtnLoadDown_MouseLeave(object sender, MouseEventArgs e)
        {
            this.BtnLoadDown.Source = new BitmapImage(new Uri("pack://application:,,,/HttpToolBox/Image/update.png", UriKind.RelativeOrAbsolute));
        }

        //触发下载
        private void BtnLoadDown_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RunDownLoad();
        }

        public void RunDownLoad()
        {
            this.table1.Visibility = Visibility.Hidden;
            this.table2.Visibility = Visibility.Visible;

            // The row's F_Path is what gets downloaded; progress and completion arrive through the
            // handlers wired in DownLoad.
            this.DownLoad.DownLoad(m_Row["F_Path"].ToString());
        }

        private DownLoadService DownLoad
        {
            get
            {
                // Lazy creation means the handlers are attached once, however many times
                // RunDownLoad runs.
                if (this._DownLoadService == null)
                {
                    this._DownLoadService = new DownLoadService();
                    this._DownLoadService.DownLoadingDelgateEvent += new DownLoadingDelgate(DownLoadingDelgateEvent);
                    this._DownLoadService.DownLoadCompleteDelgateEvent += new DownLoadCompleteDelgate(DownLoadCompleteDelgateEvent);
                }
                return this._DownLoadService;
            }
        }

        void DownLoadingDelgateEvent(long max, long value, TimeSpan timespan)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // A zero or negative max gives 0 instead of dividing by it. E.g. value 512 of max
                // 1024 gives 0.5, a 61-unit bar out of 122 and 50%.
                double percent = max > 0 ? (double)value / max : 0;
                this.ProgressColorBar2.Width = percent * 122;
                // Rounding the fraction to four places before scaling leaves two decimals in the
                // percentage.
                this.ProgressNumber.Text = (DecimalRoundUtil.Round(percent, 4) * 100) + "%";
                double sec = timespan.TotalSeconds;
                // A long divided by an int is integer division, so v is whole kilobytes,
                // truncated.
                double v = value / 1024;
                // The speed text stays unchanged until some time has elapsed, which avoids
                // dividing by zero.
                if (sec != 0)
                {
                    this.SpeedNumber.Text = DecimalRoundUtil.Round(v / sec, 2) + "KB";

                }
            }), System.Windows.Threading.DispatcherPriority.Background);
        }
        void DownLoadCompleteDelgateEvent(string filename)
        {
            SettingService.Instance.Update(this.m_Row, filename, m_List);
            Over();
        }



        //标题点击
        private void txtTitle_MouseEnter(object sender, MouseEventArgs e)
        {
            // Title hover and click react only for tools that LocalService already holds under
            // this id; the others stay inert.
            if (LocalService.Instance.ContainsKey(int.Parse(this.F_ID)))
            {
                this.txtTitle.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 103, 0));
            }
        }

        private void txtTitle_MouseLeave(object sender, MouseEventArgs e)
        {
            if (LocalService.Instance.ContainsKey(int.Parse(this.F_ID)))
            {
                this.txtTitle.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            }
        }

        private void txtTitle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (LocalService.Instance.ContainsKey(int.Parse(this.F_ID)))
            {
                // Opens through LocalService using the same parsed id.
                LocalService.Instance.Open(int.Parse(this.F_ID));
            }
        }
    }
}
