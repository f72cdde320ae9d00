using System.IO;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Ion.Sdk.Idi
{
    /// <summary>
    /// The instrument's custom lists as the JSON array the program edits (one entry per list
    /// parameter); the instrument keeps the same text.
    /// </summary>
    public class CustomList
    {
        internal CustomList(string json)
        {
            Json = json;
        }

        public string Json { get; }

        /// <summary>
        /// Throws when the file holds no JSON array.
        /// </summary>
        public static async Task<CustomList> ReadJsonAsync(string path)
        {
            string text;
            using (var reader = new StreamReader(path, Encoding.UTF8))
                text = await reader.ReadToEndAsync();
            return FromJson(text);
        }

        public static async Task WriteJsonAsync(CustomList list, string path)
        {
            using (var writer = new StreamWriter(path, false, new UTF8Encoding(false)))
                await writer.WriteAsync(list.Json);
        }

        internal static CustomList FromJson(string text)
        {
            return new CustomList(JArray.Parse(text).ToString(Newtonsoft.Json.Formatting.None));
        }
    }
}
