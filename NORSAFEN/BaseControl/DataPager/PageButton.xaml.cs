/*
 * A page-number button for a pager: PageIndex only writes the text shown in txtName, and Obj holds
 * any value the caller attaches to the button.
 */
using System.Windows.Controls;

namespace BaseControl.DataPager
{
    /// <summary>
    /// PageButton.xaml 的交互逻辑
    /// </summary>
    public partial class PageButton : UserControl
    {
        public PageButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置页码
        /// </summary>
        public string PageIndex
        {
            set
            {
                this.txtName.Text = value;
            }
        }

        public object Obj
        {
            get;
            set;
        }
    }
}
