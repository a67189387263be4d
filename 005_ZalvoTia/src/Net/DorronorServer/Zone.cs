/*
 * A zone within an office; it adds nothing to the shared entity fields.
 */
using System.Text.Json.Serialization;

namespace ZalvoTia.Net.DorronorServer
{
    public class Zone : RestrictableEntity
    {
    }
}
