/*
 * Hosts the application's shell: a skinnable main window whose first four tabs show tool lists
 * inside the window. Its last three tabs instead pop up separate owned windows. On load it applies
 * the skin saved in skin.xml, reads the local and design data, wires the tabs and checks for
 * updates. Tab content controls are created on first use and refreshed on later visits. m_TabIndex
 * remembers the last content tab so that clicking a pop-up tab leaves that tab selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace NORSAFEN
{
    using NORSAFEN.DeleteToolBox;
    using NORSAFEN.Items;
    using NORSAFEN.LocalToolBox;
    using NORSAFEN.UpdateToolBox;
    using NORSAFEN.WebBrowse;
    using Services;

    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Index (0 to 3) of the last content tab shown, used to snap the tab control back when
        /// tabs 4 to 6 are chosen.
        /// </summary>
        private int m_TabIndex;
        public MainWindow()
        {
            InitializeComponent();
            // Usage registration is queued on the thread pool, so the constructor does not wait
            // for it.
            RegeditInfo();
            
            this.Loaded+=MainWindow_Loaded;
        }

        private void RegeditInfo()
        {
            //注册使用次数
            System.Threading.ThreadPool.QueueUserWorkItem(RegeditUseSoft);
        }

        public void RegeditUseSoft(object stateInfo)
        {
            DataService.Instance.RegeditUseSoft();
        }

        /// <summary>
        /// Null when the application's main window is not a MainWindow.
        /// </summary>
        public static MainWindow Instance
        {
            get
            {
                return Application.Current.MainWindow as MainWindow;
            }
        }
        /// <summary>
        /// Skin brush that dialogs and pop-up windows copy to match the main window.
        /// </summary>
        public Brush CurrentBackground
        {
            get
            {
                return skinbrush.Background;
            }
        }

        /// <summary>
        /// skin.xml must hold a root "bd" element with a "skin" child whose "name" attribute is a
        /// resource key; a missing file, element or key throws here. The services are read before
        /// DataBindTab, so they hold data before any tab content is built.
        /// </summary>
        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //读取样式信息
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // A null resolver stops the document from fetching external DTDs or entities while
            // loading.
            doc.XmlResolver = null;
            string path = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "skin.xml";
            doc.Load(path);
            System.Xml.XmlNode root = doc.SelectSingleNode("bd");
            System.Xml.XmlElement bdskin = (System.Xml.XmlElement)root["skin"];

            this.skinbrush.Background = Application.Current.FindResource(bdskin.GetAttribute("name")) as Brush;
            LocalService.Instance.Read();
            DesignService.Instance.Read();
            DataBindTab();
            Ezhu.AutoUpdater.Updater.CheckUpdateStatus();
        }

        private void btnChangeSkin_Click(object sender, RoutedEventArgs e)
        {
            this.skinui.IsOpen = true;
        }

        private void btnFeedback_Click(object sender, RoutedEventArgs e)
        {

        }
        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }
        
        private void btnMainMenu_Click(object sender, RoutedEventArgs e)
        {
        }
        
        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            if (this.WindowState != System.Windows.WindowState.Maximized)
            {
                this.WindowState = System.Windows.WindowState.Maximized;
            }
            else
            {
                this.WindowState = System.Windows.WindowState.Normal;
            }
        }
        
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #region 换肤
        /// <summary>
        /// The clicked button's Name is the brush resource key. Only pop-up windows already created
        /// get the new brush; the others receive it when their tab is first clicked. The key is
        /// then written back to skin.xml so the next start loads the same skin.
        /// </summary>
        void ChangeSkin(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            this.skinbrush.Background = Application.Current.FindResource(btn.Name) as Brush;
            if (m_Window1 != null)
            {
                this.m_Window1.MyBackGround = this.skinbrush.Background;
            }
            if (m_Window2 != null)
            {
                this.m_Window2.MyBackGround = this.skinbrush.Background;
            }
            if (m_Window3 != null)
            {
                this.m_Window3.MyBackGround = this.skinbrush.Background;
            }
            //保存样式信息
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            string path = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "skin.xml";
            doc.Load(path);
            System.Xml.XmlNode root = doc.SelectSingleNode("bd");
            System.Xml.XmlElement bdskin = (System.Xml.XmlElement)root["skin"];
            bdskin.SetAttribute("name", btn.Name);
            doc.Save(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "skin.xml");
        }
        #endregion

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be held down, hence the check.
            if (e.ButtonState == MouseButtonState.Pressed && e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }

        #region TAB 页
        /// <summary>
        /// Only tab 0's content is built up front. The seven tabs share one handler keyed by tab
        /// name, and calling this more than once would subscribe each handler again.
        /// </summary>
        private void DataBindTab()
        {
            if (this.grid0.Children.Count == 0)
            {
                this.grid0.Children.Add(new ToolBoxContainer());
            }
            this.tab0.TabItemClick += tab0_TabItemClick;
            this.tab1.TabItemClick += tab0_TabItemClick;
            this.tab2.TabItemClick += tab0_TabItemClick;
            this.tab3.TabItemClick += tab0_TabItemClick;
            this.tab4.TabItemClick += tab0_TabItemClick;
            this.tab5.TabItemClick += tab0_TabItemClick;
            this.tab6.TabItemClick += tab0_TabItemClick;
        }

        /// <summary>
        /// Tabs 0 to 3 build their control on first click and refresh it afterwards. Tabs 4 to 6
        /// show their pop-up window, hide the other two pop-ups and reselect the last content tab.
        /// </summary>
        void tab0_TabItemClick(string tabname)
        {
            switch (tabname)
            {
                case "tab0":
                    if (grid0.Children.Count > 0)
                    {
                        ToolBoxContainer view = grid0.Children[0] as ToolBoxContainer;
                        view.Refresh();
                    }
                    m_TabIndex = 0;
                    break;
                case "tab1":
                    // The first visit to tab 1 only constructs the container; later visits call
                    // Refresh.
                    if (this.grid1.Children.Count == 0)
                    {
                        grid1.Children.Add(new LocalContainer());
                    }
                    else
                    {
                        LocalContainer container = this.grid1.Children[0] as LocalContainer;
                        container.Refresh();
                    }
                    m_TabIndex = 1;
                    break;
                case "tab2":
                    if (this.grid2.Children.Count == 0)
                    {
                        this.grid2.Children.Add(new UpdateToolBoxList());
                    }
                    // Unlike tab 1, the update and delete lists call DataBind on the first visit
                    // as well as later ones.
                    UpdateToolBoxList updateBox = this.grid2.Children[0] as UpdateToolBoxList;
                    updateBox.DataBind();
                    m_TabIndex = 2;
                    break;
                case "tab3":
                    if (this.grid3.Children.Count == 0)
                    {
                        this.grid3.Children.Add(new DeleteToolBoxList());
                    }
                    DeleteToolBoxList deleteBox = this.grid3.Children[0] as DeleteToolBoxList;
                    deleteBox.DataBind();
                    m_TabIndex = 3;
                    break;
                case "tab4":
                    this.Window1.MyBackGround = this.CurrentBackground;
                    this.Window1.Show();
                    // E.g. after viewing tab 1, clicking tab 4 opens the pop-up and sets the
                    // selection back to 1.
                    this.WMTabControl1.SelectedIndex = m_TabIndex;
                    if (this.m_Window2 != null)
                    {
                        this.m_Window2.Hide();
                    }
                    if (this.m_Window3 != null)
                    {
                        this.m_Window3.Hide();
                    }
                    break;
                case "tab5":
                    this.Window2.MyBackGround = this.CurrentBackground;
                    this.Window2.Show();
                    this.WMTabControl1.SelectedIndex = m_TabIndex;
                    if (this.m_Window1 != null)
                    {
                        this.m_Window1.Hide();
                    }
                    if (this.m_Window3 != null)
                    {
                        this.m_Window3.Hide();
                    }
                    break;
                case "tab6":
                    this.Window3.MyBackGround = this.CurrentBackground;
                    this.Window3.Show();
                    this.WMTabControl1.SelectedIndex = m_TabIndex;
                    if (this.m_Window1 != null)
                    {
                        this.m_Window1.Hide();
                    }
                    if (this.m_Window2 != null)
                    {
                        this.m_Window2.Hide();
                    }
                    break;
            }
        }
        #endregion

        private void WMTabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int newindex = this.WMTabControl1.SelectedIndex;
            // A second guard for the selection itself: any index above 3 reverts to the last
            // content tab.
            if (newindex > 3)
            {
                this.WMTabControl1.SelectedIndex = m_TabIndex;
            }
        }

        #region 窗体实例

        /// <summary>
        /// Each pop-up is created on first access, owned by the main window, and placed 200 right
        /// and 120 below the main window's position at that moment; it is not repositioned later.
        /// </summary>
        WebBrowse.Window1 m_Window1;
        public WebBrowse.Window1 Window1
        {
            get
            {
                if (this.m_Window1 == null)
                {
                    m_Window1 = new WebBrowse.Window1();
                    m_Window1.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                    m_Window1.Left = this.Left + 200;
                    m_Window1.Top = this.Top + 120;
                    m_Window1.Owner = this;
                }
                return m_Window1;
            }
        }

        WebBrowse.Window2 m_Window2;
        public WebBrowse.Window2 Window2
        {
            get
            {
                if (this.m_Window2 == null)
                {
                    m_Window2 = new WebBrowse.Window2();
                    m_Window2.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                    m_Window2.Left = this.Left + 200;
                    m_Window2.Top = this.Top + 120;
                    m_Window2.Owner = this;
                }
                return m_Window2;
            }
        }
        WebBrowse.Window3 m_Window3;
        public WebBrowse.Window3 Window3
        {
            get
            {
                if (this.m_Window3 == null)
                {
                    m_Window3 = new WebBrowse.Window3();
                    m_Window3.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                    m_Window3.Left = this.Left + 200;
                    m_Window3.Top = this.Top + 120;
                    m_Window3.Owner = this;
                }
                return m_Window3;
            }
        }
        #endregion
    }
}
