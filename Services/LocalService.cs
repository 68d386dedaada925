/*
 * Keeps an in-memory table of tool entries keyed by F_ID. Read loads it from SystemConfig.xml in
 * the application base directory, and Write saves it back there. Add and Remove each rewrite the
 * whole file after a successful change, and Open starts an entry's executable. Read is meant to
 * run once before use, because it adds to the existing table rather than replacing it.
 */
using Services.Model;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;
using System.IO;


namespace Services
{
    public class LocalService
    {
        /// <summary>
        /// The single shared instance, created on first access through Instance.
        /// </summary>
        private static LocalService _Instance;

        /// <summary>
        /// Maps each F_ID to its entry; Write serializes exactly these values.
        /// </summary>
        private Dictionary<int, ToolList> Dic;

        private LocalService()
        {
            Dic = new Dictionary<int, ToolList>();
        }

        /// <summary>
        /// Creates the instance on the first get and returns the same object afterwards, so the
        /// table lasts for the life of the process.
        /// </summary>
        public static LocalService Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new LocalService();
                }
                return _Instance;
            }
        }
        /// <summary>
        /// 获取所有文件列表
        /// </summary>
        /// <returns></returns>
        public ICollection<ToolList> GetList()
        {
            // Returns the dictionary's live value collection, so later Add or Remove calls show up
            // in it.
            return Dic.Values;
        }
        /// <summary>
        /// 获取文件对象
        /// <param name="F_ID">文件ID</param>
        /// </summary>
        /// <returns></returns>
        public ToolList GetModel(int F_ID)
        {
            // The indexer throws KeyNotFoundException for an unknown ID; check ContainsKey first.
            return Dic [F_ID];
        }

        public bool ContainsKey(int F_ID)
        {
            return Dic.ContainsKey(F_ID);
        }

        public void Add(ToolList toollist)
        {
            // A duplicate ID is ignored without writing, so the existing entry is kept.
            if (!Dic.ContainsKey(toollist.F_ID))
            {
                Dic.Add(toollist.F_ID, toollist);
                // The file is rewritten only after the table has changed.
                Write();
            }
        }
        /// <summary>
        /// 移除文件
        /// </summary>
        /// <param name="F_ID">文件ID</param>
        public void Remove(int F_ID)
        {
            // An unknown ID is a no-op and causes no write.
            if (Dic.ContainsKey(F_ID))
            {
                Dic.Remove(F_ID);
                Write();
            }
        }
        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="F_ID">文件ID</param>
        public void Open(int F_ID)
        {
            ToolList toollist = GetModel(F_ID);
            // For example, F_Path "Calc" and F_EXENAME "calc.exe" give the path base +
            // "Data/Calc/calc.exe". An unknown ID throws in GetModel before this line runs.
            string path = AppDomain.CurrentDomain.BaseDirectory.ToString() + "Data/" + toollist.F_Path + "/" + toollist.F_EXENAME;
            // A missing executable is silently skipped, and nothing is started.
            if (File.Exists(path))
            {
                Process.Start(path);
            }
        }

        #region XML文件操作
        /// <summary>
        /// 读取文件
        /// </summary>
        public void Read()
        {
            string fileName = AppDomain.CurrentDomain.BaseDirectory + "SystemConfig.xml";
            XmlDocument xmldoc = new XmlDocument();
            // A null resolver keeps Load from fetching external resources that the document
            // references.
            xmldoc.XmlResolver = null;
            xmldoc.Load(fileName);
            XmlElement root = xmldoc.DocumentElement;
            // Matches model elements at any depth under the root, not only direct children.
            XmlNodeList xmlnode = root.GetElementsByTagName("model");
            foreach (XmlNode node in xmlnode)
            {
                XmlElement elechild = node as XmlElement;
                ToolList model = new ToolList();
                string value = elechild.GetAttribute("F_TypeID");
                // An absent or empty attribute leaves the model's default value. Text that is not
                // numeric makes Parse throw FormatException.
                if (!string.IsNullOrEmpty(value))
                {
                    model.F_TypeID = int.Parse(value);
                }
                value = elechild.GetAttribute("F_ID");
                if (!string.IsNullOrEmpty(value))
                {
                    model.F_ID = int.Parse(value);
                }
                value = elechild.GetAttribute("F_Name");
                if (!string.IsNullOrEmpty(value))
                {
                    model.F_Name = value;
                }
                value = elechild.GetAttribute("F_Desc");
                if (!string.IsNullOrEmpty(value))
                {
                    model.F_Desc = value;
                }
                value = elechild.GetAttribute("F_EXENAME");
                if (!string.IsNullOrEmpty(value))
                {
                    model.F_EXENAME = value;
                }
                value = elechild.GetAttribute("F_ICONAME");
                if (!string.IsNullOrEmpty(value))
                {
                    model.F_ICONAME = value;
                }
                value = elechild.GetAttribute("F_Path");
                if (!string.IsNullOrEmpty(value))
                {
                    model.F_Path = value;
                }
                value = elechild.GetAttribute("F_Version");
                if (!string.IsNullOrEmpty(value))
                {
                    // Parse uses the current culture, as does ToString in Write, so values
                    // round-trip only under the same culture.
                    model.F_Version = double.Parse(value);
                }
                value = elechild.GetAttribute("F_Size");
                if (!string.IsNullOrEmpty(value))
                {
                    model.F_Size = Double.Parse(value);
                }
                value = elechild.GetAttribute("IsGo");
                if (!string.IsNullOrEmpty(value))
                {
                    // bool.Parse accepts "True" or "False" in any case, which matches what Write
                    // emits.
                    model.IsGo = bool.Parse(value);
                }
                // Throws ArgumentException if two model elements share an F_ID, or if Read runs
                // again without the table being cleared.
                Dic.Add(model.F_ID, model);
            }
        }
        /// <summary>
        /// 写入文件
        /// </summary>
        public void Write()
        {
            XmlDocument xmldoc = new XmlDocument();
            // Save writes the file in the encoding named here.
            XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "GB2312", null);
            xmldoc.AppendChild(xmldecl);
            XmlElement root = xmldoc.CreateElement("systemroot");
            xmldoc.AppendChild(root);
            // Elements are written in the dictionary's enumeration order.
            foreach (ToolList model in Dic.Values)
            {
                XmlElement elechild = xmldoc.CreateElement("model");
                elechild.SetAttribute("F_TypeID", model.F_TypeID.ToString());
                elechild.SetAttribute("F_ID", model.F_ID.ToString());
                elechild.SetAttribute("F_Name", model.F_Name);
                elechild.SetAttribute("F_Desc", model.F_Desc);
                elechild.SetAttribute("F_EXENAME", model.F_EXENAME);
                elechild.SetAttribute("F_ICONAME", model.F_ICONAME);
                elechild.SetAttribute("F_Path", model.F_Path);
                elechild.SetAttribute("F_Version", model.F_Version.ToString());
                elechild.SetAttribute("F_Size", model.F_Size.ToString());
                elechild.SetAttribute("IsGo", model.IsGo.ToString());
                root.AppendChild(elechild);
            }
            // Overwrites the same file that Read loads.
            xmldoc.Save(AppDomain.CurrentDomain.BaseDirectory + "SystemConfig.xml");
        }

        #endregion
        
    }
}
