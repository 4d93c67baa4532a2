// Stand-in for Windows.Data.Json.JsonValueType (Windows Runtime). The project imports
// Windows.Data.Json but calls nothing in it; this type gives the namespace a member.
namespace Windows.Data.Json
{
    public enum JsonValueType
    {
        Null = 0,
        Boolean = 1,
        Number = 2,
        String = 3,
        Array = 4,
        Object = 5,
    }
}
