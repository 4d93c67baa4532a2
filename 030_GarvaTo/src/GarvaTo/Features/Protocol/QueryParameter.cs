/*
 * Settings for one mapped value; an empty Name means a regex capture group supplies it.
 */
namespace GarvaTo.Features.Protocol
{
    public sealed class QueryParameter : IQueryParameter
    {
        public string Name { get; set; }
        public string MappedName { get; set; }
        public bool Optional { get; set; }
        public string DefaultValue { get; set; }
    }
}
