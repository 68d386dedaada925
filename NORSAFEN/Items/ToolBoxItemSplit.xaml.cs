/*
 * A user control whose code-behind only loads its XAML markup and holds no state or behaviour of
 * its own.
 */
using System.Windows;
using System.Windows.Controls;
using NORSAFEN.Items;

namespace NORSAFEN.Items
{
    /// <summary>
    /// ToolBoxItemSplit.xaml 的交互逻辑
    /// </summary>
    public partial class ToolBoxItemSplit : UserControl
    {
        public ToolBoxItemSplit()
        {
            InitializeComponent();
        }
    }
}
