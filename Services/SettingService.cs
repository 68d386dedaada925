using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using Services.Model;

namespace Services
{
    /// <summary>
    /// Installs and updates a downloaded tool: the file is a zip of the tool's folder.
    /// </summary>
    public class SettingService
    {
        private static SettingService _Instance;
        public static SettingService Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new SettingService();
                return _Instance;
            }
        }

        /// <summary>
        /// 安装
        /// </summary>
        public void Setup(DataRow row, string filename)
        {
            ToolList list = new ToolList();
            Fill(row, list);
            Extract(filename, list.F_Path);
            LocalService.Instance.Add(list);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update(DataRow row, string filename, ToolList list)
        {
            Fill(row, list);
            Extract(filename, list.F_Path);
            LocalService.Instance.Write();
        }

        private void Fill(DataRow row, ToolList list)
        {
            list.F_TypeID = int.Parse(row["F_TypeID"].ToString());
            list.F_ID = int.Parse(row["F_ID"].ToString());
            list.F_Name = row["F_Name"].ToString();
            list.F_Desc = row["F_Desc"].ToString();
            list.F_EXENAME = row["F_EXENAME"].ToString();
            list.F_ICONAME = row["F_ICONAME"].ToString();
            list.F_Path = row["F_Path"].ToString();
            list.F_Version = double.Parse(row["F_Version"].ToString());
            list.F_Size = double.Parse(row["F_Size"].ToString());
        }

        /// <summary>
        /// Extracts into Data/&lt;F_Path&gt;/ under the application, over any files already there.
        /// </summary>
        private void Extract(string filename, string path)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory + "Data/" + path + "/";
            using (ZipArchive zip = ZipFile.OpenRead(filename))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string target = Path.Combine(folder, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    if (entry.Name.Length > 0)
                        entry.ExtractToFile(target, true);
                }
            }
            File.Delete(filename);
        }
    }
}
