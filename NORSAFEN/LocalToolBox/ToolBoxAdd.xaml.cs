/*
 * Holds a placeholder "add" tile whose click handler has no body.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace NORSAFEN.LocalToolBox
{
    /// <summary>
    /// ToolBoxAdd.xaml 的交互逻辑
    /// </summary>
    public partial class ToolBoxAdd : UserControl
    {
        public ToolBoxAdd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Empty, so clicks on the container have no effect.
        /// </summary>
        private void ItemContainer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
        }
    }
}
