/*
 * Displays one toolbox entry as an icon with a caption and tooltip, and launches the entry's file
 * when the icon or caption is clicked. One of the two DataBind overloads must run first: it stores
 * the launch path in m_Path and sets the text, tooltip and icon. A catalogue tool's icon is loaded
 * from a file beside its executable. A user-added file's icon is taken from the file itself and
 * converted for WPF.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace NORSAFEN.LocalToolBox
{
    using Services;
    using Services.Model;
    using Services.Util;
    /// <summary>
    /// LocalItem.xaml 的交互逻辑
    /// </summary>
    public partial class LocalItem : UserControl
    {
        /// <summary>
        /// Full path launched on click, set by whichever DataBind overload ran last; null until
        /// then, so clicks before binding do nothing.
        /// </summary>
        private string m_Path;
        public LocalItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds both paths under the application's Data folder, e.g. F_Path "calc", F_EXENAME
        /// "c.exe", F_ICONAME "c.png" gives BaseDirectory + "Data/calc/c.exe" and
        /// "Data/calc/c.png".
        /// </summary>
        internal void DataBind(ToolList list)
        {
            this.m_Path = AppDomain.CurrentDomain.BaseDirectory.ToString() + "Data/" + list.F_Path + "/" + list.F_EXENAME;
            this.txt.Text = list.F_Name;
            this.ToolTip = list.F_Desc;
            string iconPath = AppDomain.CurrentDomain.BaseDirectory.ToString() + "Data/" + list.F_Path + "/" + list.F_ICONAME;
            
            this.img.Source = ImageUtil.GetImage(iconPath);
        }
        /// <summary>
        /// For IsGo items the description and icon come from the catalogue entry whose id is F_ID
        /// parsed as an integer, and Int32.Parse throws on a non-numeric id; other items use their
        /// own path as tooltip and launch target.
        /// </summary>
        internal void DataBind(DesignItem item)
        {
            this.m_Path = item.F_Path;
            this.txt.Text = item.F_Name;
            if (item.IsGo)
            {
                ToolList tool = LocalService.Instance.GetModel(Int32.Parse(item.F_ID));
                this.ToolTip = tool.F_Desc;
                string iconPath = AppDomain.CurrentDomain.BaseDirectory.ToString() + "Data/" + tool.F_Path + "/" + tool.F_ICONAME;
                this.img.Source = ImageUtil.GetImage(iconPath);
            }
            else
            {
                //显示图标
                this.ToolTip = item.F_Path;
                // A missing file leaves the image source untouched, so the entry shows no icon.
                if (System.IO.File.Exists(item.F_Path))
                {
                    // Both GDI objects are disposed right after conversion, which is possible
                    // because BitmapToBitmapImage encodes the pixels into its own byte buffer.
                    using (System.Drawing.Icon ico = IcoUtil.GetFileIcon(item.F_Path))
                    using (System.Drawing.Bitmap bitmap = ico.ToBitmap())
                    {
                        img.Source = BitmapToBitmapImage(bitmap);
                    }
                }
            }
        }
        /// <summary>
        /// Copies the bitmap pixel by pixel into a new bitmap, encodes it as BMP in memory, and
        /// loads a BitmapImage from a second stream over a copy of those bytes, so disposing the
        /// first stream and the copy does not affect the returned image.
        /// </summary>
        private BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            System.Drawing.Bitmap result = new System.Drawing.Bitmap(bitmap.Width, bitmap.Height);
            for (int i = 0; i < bitmap.Width; i++)
            {
                for (int j = 0; j < bitmap.Height; j++)
                {
                    System.Drawing.Color pixel = bitmap.GetPixel(i, j);
                    // Fully transparent or pure black pixels become transparent near-white, e.g.
                    // opaque (255,0,0,0) becomes (0,249,249,249); every other pixel is copied
                    // unchanged.
                    if (pixel.A == 0 || (pixel.R == 0 && pixel.G == 0 && pixel.B == 0))
                    {
                        result.SetPixel(i, j, System.Drawing.Color.FromArgb(0, 249, 249, 249));
                    }
                    else
                    {
                        result.SetPixel(i, j, System.Drawing.Color.FromArgb(pixel.A, pixel.R, pixel.G, pixel.B));
                    }
                }
            }
            MemoryStream iconMS = new MemoryStream();
            result.Save(iconMS, System.Drawing.Imaging.ImageFormat.Bmp);
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = new MemoryStream(iconMS.ToArray());
            image.EndInit();
            iconMS.Dispose();
            result.Dispose();
            return image;
        }

        /// <summary>
        /// Caption and image share the same launch behaviour; Process.Start opens the path through
        /// the shell only if the file still exists.
        /// </summary>
        private void txt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (System.IO.File.Exists(this.m_Path))
            {
                System.Diagnostics.Process.Start(this.m_Path);
            }
        }

        private void img_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (System.IO.File.Exists(this.m_Path))
            {
                System.Diagnostics.Process.Start(this.m_Path);
            }
        }
    }
}
