/*
 * Acts as the "add" tile of a user design category. InitData must first hand it the category.
 * Clicking its image then opens a file-selection dialog, stores the chosen name and path as a new
 * item of that category, and re-signals selection of the category through the dispatcher.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace NORSAFEN.LocalToolBox
{
    using Services;
    using Services.Model;
    /// <summary>
    /// LocalItemAdd.xaml 的交互逻辑
    /// </summary>
    public partial class LocalItemAdd : UserControl
    {
        private DesignType m_Type;
        public LocalItemAdd()
        {
            InitializeComponent();
        }
        private void img_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks before InitData do nothing.
            if (this.m_Type != null)
            {
                //添加节点
                WinSelectFile win = new WinSelectFile();
                win.MyBackGround = MainWindow.Instance.CurrentBackground;
                if (win.ShowDialog() == true)
                {
                    var item = new DesignItem();
                    // The id is the current time to the millisecond, with trailing zero fractions
                    // dropped by "FFF", so two items added within the same millisecond get the
                    // same id.
                    item.F_ID = DateTime.Now.ToString("yyyyMMddHHmmssFFF");
                    item.F_Name = win.TxtName;
                    item.F_Path = win.TxtPath;
                    DesignService.Instance.AddChild(this.m_Type, item);
                    SystemDispatcher.Instance.LocalToolBoxItemSelect(m_Type);
                }
            }
        }

        internal void InitData(DesignType type)
        {
            this.m_Type = type;
        }
    }
}
