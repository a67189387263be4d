using System.Text.Json.Serialization;

namespace ZalvoTia.Update
{
    /// <summary>
    /// /package/search 璇锋眰浣搳srequestBody
    /// </summary>
    /// <remarks>
    /// Body posted to manifestSearch; CreateManifestSearchRequest builds it with a single
    /// exact-match filter.
    /// </remarks>
    public class ManifestSearchRequest
    {
        /// <summary>
        /// 鏈哄唴搴钩紦鐢ㄦ槸鍚﹀惎鐢€ default false
        /// </summary>
        public bool FetchAllManifests { get; set; } = false;

        /// <summary>
        /// 鎼滅償绩╂墍闢紖
        /// </summary>
        public List<SearchRequestInclusion> Filters { get; set; } = [];
    }

    /// <summary>
    /// ManifestSearchRequest鐨勭瓫閫夋潯浠
    /// </summary>
    public class SearchRequestInclusion
    {
        /// <summary>
        /// 鍖卝kPackage鐨勫弬鏁版弿杩
        /// </summary>
        public string PackageMatchField { get; set; } = "";

        /// <summary>
        /// 搴旂敤浜庣殑搴旂敤氃KEE
        /// </summary>
        public SearchRequestMatch RequestMatch { get; set; } = new();
    }

    /// <summary>
    /// 鍖卝kPackage鐨勬搹彔淏姣
    /// </summary>
    public class SearchRequestMatch
    {
        /// <summary>
        /// 搴旂敤鐨勭洰鏍囧尮果
        /// </summary>
        public string KeyWord { get; set; } = "";

        /// <summary>
        /// 鎿摘╋ Exact, CaseInsensitive, StartsWith, Substring
        /// </summary>
        public string MatchType { get; set; } = "Exact";
    }

    [JsonSourceGenerationOptions(
        GenerationMode = JsonSourceGenerationMode.Metadata,
        PropertyNamingPolicy = JsonKnownNamingPolicy.Unspecified,  // 淇濇寔鍘熷灞炴ц堪鍚嶏紙PascalCase锛)
        PropertyNameCaseInsensitive = true,      // 鍙嶅簭鍒楀寲鏃跺拷鐣ュ睘鎬у悕澶у皬鍐
        WriteIndented = false,                   // 涓嶆牸寮忓寲JSON
        DefaultIgnoreCondition = JsonIgnoreCondition.Never)]
    [JsonSerializable(typeof(ManifestSearchRequest))]
    [JsonSerializable(typeof(SearchRequestInclusion))]
    [JsonSerializable(typeof(SearchRequestMatch))]
    [JsonSerializable(typeof(ManifestSearchResponse))]
    [JsonSerializable(typeof(ManifestSearchPackage))]
    [JsonSerializable(typeof(ManifestSearchVersion))]
    [JsonSerializable(typeof(ManifestResponse))]
    [JsonSerializable(typeof(ManifestResponseData))]
    [JsonSerializable(typeof(ManifestVersionRecord))]
    [JsonSerializable(typeof(ManifestInstaller))]
    internal partial class WingetRestJsonContext : JsonSerializerContext
    {
    }
}
