using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    /// <summary>
    /// Data for creating an order in the dorronor server
    /// </summary>
    public class OrderMeta
    {
        public OrderMeta()
        {
        }

        /// <summary>
        /// Both values are stored as given, without checking the path or the address format.
        /// </summary>
        public OrderMeta(string filePath, string macAddress)
        {
            FilePath = filePath;
            MacAddress = macAddress;
        }



        /// <summary>
        /// The full path to the file that was created 
        /// </summary>
        [JsonPropertyName("file_path")]
        public string FilePath { get; private set; }
        /// <summary>
        /// MAC-address of the computer
        /// </summary>
        [JsonPropertyName("mac_adress")]
        public string MacAddress { get; private set; }
    }
}
