using System.Collections.Generic;

namespace NORSAFEN.HttpToolBox
{
    /// <summary>
    /// The list items made so far, by F_ID, so a tool keeps its download state across pages.
    /// </summary>
    public class ToolBoxItemManager
    {
        public static Dictionary<int, ToolBoxListItem> TempItems = new Dictionary<int, ToolBoxListItem>();
    }
}
