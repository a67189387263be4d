namespace ZalvoTia.Net.DorronorServer.Models
{
    /// <summary>
    /// Plain office pair with no JSON names; separate from the Office model in the other namespace.
    /// </summary>
    public class Office
    {
        public int OfficeId { get; set; }
        public string OfficeName { get; set; }
    }
}
