/*
 * Describes a query parameter by its name, mapped name, optionality and default value.
 */
namespace GarvaTo.Features.Protocol
{
    public interface IQueryParameter
    {
        string Name { get; }
        string MappedName { get; }
        bool Optional { get; }
        string DefaultValue { get; }
    }
}
