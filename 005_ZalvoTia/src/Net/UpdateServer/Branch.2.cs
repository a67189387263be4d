using System.Text.Json.Serialization;

namespace ZalvoTia.Net.UpdateServer
{
	/// <summary>
	/// Branch entry from the update server branch list.
	/// </summary>
	public class Branch
	{
		[JsonPropertyName("name")]
		public string Name { get; private set; }
	}
}
