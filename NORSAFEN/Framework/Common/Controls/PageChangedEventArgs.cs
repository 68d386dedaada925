/*
 * Routed event arguments carrying a current page index.
 */
using System.Windows;

namespace Framework.Common.Controls {
    public   class PageChangedEventArgs : RoutedEventArgs {

        public int CurrentPageIndex { get; set; }

    }
}
