using System.Data;
using Newtonsoft.Json;

namespace Services.Util
{
    public class JSONHelper
    {
        /// <summary>
        /// {"name":[{"column":"value",...},...]} to a table named name; null when the array is empty.
        /// </summary>
        public static DataTable JsonToDataTable(string json)
        {
            // Dates stay text, so every column of the server's string values is a string column.
            DataSet set = JsonConvert.DeserializeObject<DataSet>(json, new JsonSerializerSettings() { DateParseHandling = DateParseHandling.None });
            if (set == null || set.Tables.Count == 0 || set.Tables[0].Rows.Count == 0)
                return null;
            return set.Tables[0];
        }
    }
}
