using System.Drawing;

namespace Services.Util
{
    public class IcoUtil
    {
        /// <summary>
        /// 文件关联的图标
        /// </summary>
        public static Icon GetFileIcon(string path)
        {
            return Icon.ExtractAssociatedIcon(path);
        }
    }
}
