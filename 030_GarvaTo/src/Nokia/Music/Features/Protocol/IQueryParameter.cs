/*
 * Describes a query parameter: its name, mapped name, whether it is optional, and its default
 * value.
 */
namespace Nokia.Music.Features.Protocol
{
    public interface IQueryParameter
    {
        string Name { get; }
        string MappedName { get; }
        bool Optional { get; }
        string DefaultValue { get; }
    }
}
