/*
 * Keeps one process-wide table of design types, each holding child items keyed by F_ID, and
 * mirrors it to DesignConfig.xml in the application base directory. Read parses model elements and
 * their item elements into the table, and Write rebuilds the whole file from it. Each mutator
 * changes the table and then calls Write, so the file follows memory after every successful
 * change. The instance starts empty until Read is called. Item lookups scan every type in turn.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Services.Model;

namespace Services
{
    public class DesignService
    {
        /// <summary>
        /// Keyed by DesignType.F_ID; changes made straight through this public field reach the file
        /// only when a later mutator or Write runs.
        /// </summary>
        public Dictionary<string, DesignType> Dic;
        /// <summary>
        /// Private, so the only instance comes from Instance.
        /// </summary>
        private DesignService()
        {

            Dic = new Dictionary<string, DesignType>();
        }
        private static DesignService _Instance;

        /// <summary>
        /// Created on first access with an empty table; nothing is loaded from the file here.
        /// </summary>
        public static DesignService Instance
        {
            get
            {
                if(_Instance==null)
                {
                    _Instance=new DesignService();
                }
                return _Instance;


            }
            
        }

        /// <summary>
        /// 获得列表
        /// </summary>
        public ICollection<DesignType> GetList()
        {
            // Returns the live value collection, so later adds and removes show through it, and
            // enumerating it while the table changes throws.
            return Dic.Values;
        }


        /// <summary>
        /// 获得模型
        /// </summary>
        public DesignType GetModel(string F_ID)
        {
            // Throws KeyNotFoundException for an unknown id; ContainsKey can be checked first.
            return Dic[F_ID];
        }


        /// <summary>
        /// 判断是否包括键
        /// </summary>
        public bool ContainsKey(string F_ID)
        {
            return Dic.ContainsKey(F_ID);
        }


        /// <summary>
        /// 增加子节点
        /// </summary>
        public void AddChild(DesignType DesignType,DesignItem DesignItem)
        {
            // Throws ArgumentException if this type already holds an item with the same F_ID, and
            // then Write is skipped.
            DesignType.ChildRen.Add(DesignItem.F_ID,DesignItem);
            Write();
        }
        /// <summary>
        ///移除子节点
        /// </summary>
        public void RemoveChild(DesignType DesignType, DesignItem DesignItem)
        {
            // A missing id is a no-op for the dictionary, but the file is still rewritten.
            DesignType.ChildRen.Remove(DesignItem.F_ID);
            Write();
        }


        /// <summary>
        /// 增加
        /// </summary>
        public void Add(DesignType DesignType)
        {
            // A duplicate F_ID is ignored silently and nothing is written.
            if (!Dic.ContainsKey(DesignType.F_ID))
            {
                Dic.Add(DesignType.F_ID, DesignType);
                Write();
            }
        }

        /// <summary>
        /// 移除
        /// </summary>
        public void Remove(string F_ID)
        {
            if (Dic.ContainsKey(F_ID))
            {
                Dic.Remove(F_ID);
                Write();

            }
        }

        /// <summary>
        /// 获得父节点
        /// </summary>
        public DesignType GetParentType(string f_id) {
            // Returns the first type whose children hold the id, in dictionary enumeration order,
            // or null when none does.
            foreach (var item in  this.Dic.Values)
            {
                foreach (var ritem in item.ChildRen.Values  )
                {
                    if (ritem.F_ID.Equals(f_id))
                    {
                        return item;

                    }
                }
            }
            return null;
    
        }
        /// <summary>
        /// 获得项
        /// </summary>
        public DesignItem GetItem(string f_id)
        {
            // Same scan as GetParentType, but returns the matching item instead of its owner.
            foreach (var item in this.Dic.Values)
            {
                foreach (var ritem in item.ChildRen.Values)
                {
                    if (ritem.F_ID.Equals(f_id))
                    {
                        return ritem;

                    }
                }
            }
            return null;

        }
        /// <summary>
        /// 读取配置
        /// </summary>
        public void Read()
        {
            // Same path that Write saves to, so a Read after a Write loads what was saved.
            string xml = AppDomain.CurrentDomain.BaseDirectory + "DesignConfig.xml";
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            doc.XmlResolver = null;
            doc.Load(xml);
            XmlElement element = doc.DocumentElement;
            // GetElementsByTagName searches all descendants, so model elements at any depth are
            // picked up.
            XmlNodeList list = element.GetElementsByTagName("model");
            foreach (XmlNode item in list)
            {
                XmlElement root = item as XmlElement;
                DesignType designtype = new DesignType();
                // A missing or empty attribute leaves the property at its DesignType default.
                string value = root.GetAttribute("F_ID");
                if (!string.IsNullOrEmpty(value))
                {
                    designtype.F_ID = value;
                }
                value = root.GetAttribute("F_Name");
                if (!string.IsNullOrEmpty(value))
                {
                    designtype.F_Name = value;
                }
                value = root.GetAttribute("F_Order");
                if (!string.IsNullOrEmpty(value))
                {
                    designtype.F_Order = value;
                }
                // Also a descendant search, so it collects every item below this model.
                XmlNodeList nodeslist = root.GetElementsByTagName("item");
                foreach (XmlNode ritem in nodeslist)
                {
                    DesignItem designitem = new DesignItem();
                    XmlElement rroot = ritem as XmlElement;
                    value = rroot.GetAttribute("F_ID");
                    if (!string.IsNullOrEmpty(value))
                    {
                        designitem.F_ID = value;
                    }
                    value = rroot.GetAttribute("F_Name");
                    if (!string.IsNullOrEmpty(value))
                    {
                        designitem.F_Name = value;
                    }
                    value = rroot.GetAttribute("F_Path");
                    if (!string.IsNullOrEmpty(value))
                    {
                        designitem.F_Path = value;
                    }
                    value = rroot.GetAttribute("IsGo");
                    if (!string.IsNullOrEmpty(value))
                    {
                        // bool.Parse accepts the "True"/"False" that Write produces, in any letter
                        // case, and throws FormatException on other text.
                        designitem.IsGo = bool.Parse(value);
                    }
                 // A repeated item F_ID within one model throws and stops Read, leaving earlier
                 // models already in Dic.
                 designtype.ChildRen.Add(designitem.F_ID,designitem);
                }
            // Dictionary.Add throws on a repeated model F_ID, so calling Read twice on a filled
            // table fails at the first model.
            Dic.Add(designtype.F_ID,designtype);


            }
        }
        /// <summary>
        /// 写入配置
        /// </summary>
        public void Write()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // XmlDocument.Save to a file path uses the encoding named in this declaration.
            XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", "GB2312", null);
            xmlDoc.AppendChild(dec);
            XmlElement root = xmlDoc.CreateElement("systemroot");
            xmlDoc.AppendChild(root);


            // The document is rebuilt from scratch on every call, with models and items in
            // dictionary enumeration order.
            foreach (DesignType type in Dic.Values)
            {
                XmlElement modelnode = xmlDoc.CreateElement("model");
                // ToString throws NullReferenceException if F_ID or F_Name is null.
                modelnode.SetAttribute("F_ID", type.F_ID.ToString());
                modelnode.SetAttribute("F_Name", type.F_Name.ToString());
                modelnode.SetAttribute("F_Order", type.F_Order);
                foreach(DesignItem item in type.ChildRen.Values)
                {
                    XmlElement itemnode = xmlDoc.CreateElement("item");

                    itemnode.SetAttribute("F_ID", item.F_ID);
                    itemnode.SetAttribute("F_Name", item.F_Name);
                    itemnode.SetAttribute("F_Path", item.F_Path);
                    itemnode.SetAttribute("IsGo",item.IsGo.ToString() );
                    modelnode.AppendChild(itemnode);
 
                }
                root.AppendChild(modelnode);

            }
            // Replaces the existing file with the full current table.
            xmlDoc.Save(AppDomain.CurrentDomain.BaseDirectory + "DesignConfig.xml");
        }
    }
}
