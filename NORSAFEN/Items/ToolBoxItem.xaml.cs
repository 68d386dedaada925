/*
 * Toolbox list entry whose look has three states: transparent when idle, shaded on hover, and blue
 * with white text when selected. The Selected property stores the flag and applies Select or
 * Clear. The mouse handlers apply hover or idle styling only while the entry is unselected, so a
 * selected entry keeps its highlight. Count, Tag and Row are plain holders for callers and do not
 * affect the display.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Data;

namespace NORSAFEN.Items
{
    /// <summary>
    /// ToolBoxItem.xaml 的交互逻辑
    /// </summary>
    public partial class ToolBoxItem : UserControl
    {
        /// <summary>
        /// Backing flag for Selected; it is assigned only in that setter, so the flag and the
        /// styling stay in step.
        /// </summary>
        private bool m_Selected;
        public ToolBoxItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 标题
        /// </summary>
        public String Title
        {
            get { return this.TextTitle.Text; }
            set
            {
                this.TextTitle.Text = value;

            }
        }

        public String Desc
        {
            get { return this.TextDesc.Text; }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    // Wraps the text in full-width parentheses, e.g. "5" becomes "（5）"; null or
                    // empty clears the text instead.
                    this.TextDesc.Text = "（" + value + "）";
                }
                else
                    this.TextDesc.Text = "";

            }
        }

        public Int32 Count {
            get;
            set;
        }

        /// <summary>
        /// Declared as its own auto-property, this hides the inherited FrameworkElement.Tag, so a
        /// value set here is seen only through a ToolBoxItem reference.
        /// </summary>
        public Object Tag
        {
            get;
            set;
        }

        public DataRow Row {
            get;
            set;
        }

        public void Clear()
        {
            // Alpha 0 makes the background and border fully transparent; their RGB values have no
            // visible effect.
            this.ItemContainer.Background = new SolidColorBrush(Color.FromArgb(0, 223, 223, 233));
            this.ItemContainer.BorderBrush = new SolidColorBrush(Color.FromArgb(0, 223, 223, 233));
            this.TextTitle.Foreground = new SolidColorBrush(Color.FromArgb(255, 51, 51, 51));
            this.TextDesc.Foreground = new SolidColorBrush(Color.FromArgb(255, 128, 128, 128));
            this.ImageIco.Source = new BitmapImage(new Uri("../Skin/bg/ico2.png", UriKind.Relative));
        }

        public void Foucs()
        {
            // Same colors as Clear but opaque, giving a light shaded hover fill and border.
            this.ItemContainer.Background = new SolidColorBrush(Color.FromArgb(255, 223, 223, 233));
            this.ItemContainer.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 212, 212, 212));
            this.TextTitle.Foreground = new SolidColorBrush(Color.FromArgb(255, 51, 51, 51));
            this.TextDesc.Foreground = new SolidColorBrush(Color.FromArgb(255, 128, 128, 128));
            this.ImageIco.Source = new BitmapImage(new Uri("../Skin/bg/ico2.png", UriKind.Relative));
        }

        public void Select()
        {
            //#2AAAFF
            this.ItemContainer.Background = new SolidColorBrush(Color.FromArgb(255, 42, 170, 255));
            this.ItemContainer.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            this.TextTitle.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            this.TextDesc.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            // The selected state swaps to the ico3 icon, while Clear and Foucs use ico2.
            this.ImageIco.Source = new BitmapImage(new Uri("../Skin/bg/ico3.png", UriKind.Relative));
        }

        //选定
        public bool Selected
        {
            get
            {
                return m_Selected;
            }
            set
            {
                m_Selected = value;
                if (value)
                {
                    Select();
                }
                else {
                    Clear();
                }
            }
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // Skipped while selected, so hovering never overwrites the selection style.
            if (!this.Selected)
            {
                Foucs();
            }
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!this.Selected)
            {
                Clear();
            }
        }
    }
}
