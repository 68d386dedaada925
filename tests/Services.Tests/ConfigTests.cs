/*
 * Checks that the two local configuration services keep their XML files in step with memory. Each
 * test adds a model, snapshots the saved file filtered to that F_ID, removes the model, writes the
 * snapshot back and calls Read to see the model rebuilt from disk. A second Add with the same F_ID
 * is expected to be ignored. Each test ends by removing its model, so the files are left without
 * it.
 */
using System.Xml;
using Services.Model;
using Xunit;

namespace Services.Tests
{
    /// <summary>
    /// The local categories (DesignConfig.xml) and tools (SystemConfig.xml) beside the program.
    /// </summary>
    [Collection("server")]
    public class ConfigTests
    {
        static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>The saved file, kept to the models whose F_ID is given, so Read meets no F_ID twice.</summary>
        static XmlDocument Saved(string name, string id)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Base + name);
            // The XPath matches only model elements whose F_ID is present and differs from id;
            // models with no F_ID attribute are not matched and stay. The matches are copied to a
            // list first, so the node list is not walked while it changes.
            foreach (XmlElement model in doc.DocumentElement.SelectNodes("model[@F_ID!='" + id + "']").Cast<XmlElement>().ToList())
                doc.DocumentElement.RemoveChild(model);
            return doc;
        }

        [Fact]
        public void CategoriesAndItemsAreSavedReadBackAndRemoved()
        {
            DesignService service = DesignService.Instance;
            DesignType type = new DesignType { F_ID = "20260101", F_Name = "常用", F_Order = "1" };
            service.Add(type);
            service.AddChild(type, new DesignItem { F_ID = "20260102", F_Name = "说明", F_Path = "/tmp/说明.txt" });
            // The second type with the same F_ID must not replace the first, so GetModel still
            // returns the very object added above.
            service.Add(new DesignType { F_ID = type.F_ID, F_Name = "重复" });
            Assert.Same(type, service.GetModel(type.F_ID));

            XmlDocument saved = Saved("DesignConfig.xml", type.F_ID);
            Assert.Equal("常用", ((XmlElement)saved.SelectSingleNode("//model")).GetAttribute("F_Name"));
            service.Remove(type.F_ID);
            Assert.False(service.ContainsKey(type.F_ID));
            // Written after Remove, so the model can come back through Read only from the file and
            // not from the service's memory.
            saved.Save(Base + "DesignConfig.xml");

            service.Read();
            DesignType read = service.GetModel(type.F_ID);
            Assert.Equal("1", read.F_Order);
            DesignItem item = service.GetItem("20260102");
            Assert.Equal("/tmp/说明.txt", item.F_Path);
            // IsGo was never set on the item, so it is expected to read back false.
            Assert.False(item.IsGo);
            Assert.Same(read, service.GetParentType("20260102"));

            service.RemoveChild(read, item);
            Assert.Null(service.GetItem("20260102"));
            // Saved keeps only this test's type, so an empty item list shows that RemoveChild also
            // rewrote the file.
            Assert.Empty(Saved("DesignConfig.xml", type.F_ID).SelectNodes("//item"));
            service.Remove(type.F_ID);
            Assert.Empty(Saved("DesignConfig.xml", type.F_ID).SelectNodes("//model"));
        }

        [Fact]
        public void ToolsAreSavedReadBackAndRemoved()
        {
            LocalService service = LocalService.Instance;
            service.Add(new ToolList
            {
                F_TypeID = 2, F_ID = 901, F_Name = "记事", F_Desc = "本地", F_EXENAME = "a.sh", F_ICONAME = "a.png",
                F_Path = "a", F_Version = 1.5, F_Size = 2560, IsGo = true
            });

            service.Add(new ToolList { F_ID = 901, F_Name = "重复" });
            Assert.Equal("记事", service.GetModel(901).F_Name);

            XmlDocument saved = Saved("SystemConfig.xml", "901");
            Assert.Equal("记事", ((XmlElement)saved.SelectSingleNode("//model")).GetAttribute("F_Name"));
            service.Remove(901);
            Assert.False(service.ContainsKey(901));
            saved.Save(Base + "SystemConfig.xml");

            service.Read();
            ToolList read = service.GetModel(901);
            Assert.Equal(new object[] { 2, "记事", "本地", "a.sh", "a.png", "a", 1.5, 2560.0, true },
                new object[] { read.F_TypeID, read.F_Name, read.F_Desc, read.F_EXENAME, read.F_ICONAME, read.F_Path, read.F_Version, read.F_Size, read.IsGo });

            service.Remove(901);
            Assert.Empty(Saved("SystemConfig.xml", "901").SelectNodes("//model"));
        }
    }
}
