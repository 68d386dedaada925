// Stand-in for the WMControl control library, which no registry serves: plain WPF controls
// under the names that NORSAFEN's windows use.
using System.Windows.Controls;
using System.Windows.Input;

namespace WMControl
{
    public class WMButton : Button
    {
    }

    public class WMTabControl : TabControl
    {
    }

    /// <summary>
    /// 页签点击：页签的 Name
    /// </summary>
    public delegate void TabItemClickDelgate(string name);

    /// <summary>
    /// A tab whose TabItemClick hands over its Name whenever its header is clicked, also when it
    /// is already selected. The tab's content shows in the TabControl, so every click that reaches
    /// the tab itself is on its header.
    /// </summary>
    public class WMTabItem : TabItem
    {
        public event TabItemClickDelgate TabItemClick;

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            if (TabItemClick != null)
                TabItemClick(Name);
        }
    }
}
