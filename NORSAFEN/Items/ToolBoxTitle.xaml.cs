/*
 * Header row for the sidebar; Ico and Title read and write the XAML image and text elements
 * directly and keep no state of their own.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NORSAFEN.Items
{
    /// <summary>
    /// ToolBoxTitle.xaml 的交互逻辑
    /// </summary>
    public partial class ToolBoxTitle : UserControl
    {
        public ToolBoxTitle()
        {
            InitializeComponent();
        }
        public ImageSource Ico { get { return this.ImageIco.Source; } set { this.ImageIco.Source = value; } }

        public String Title { get { return this.TextTitle.Text; } set { this.TextTitle.Text = value; } }
    }
}
