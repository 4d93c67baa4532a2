// Stand-in for Windows.System.VirtualKey (Windows Runtime): the keys the project looks at.
namespace Windows.System
{
    public enum VirtualKey
    {
        None = 0,
        Back = 8,
        Tab = 9,
        Enter = 13,
        Shift = 16,
        Control = 17,
        Escape = 27,
        Space = 32,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40,
        Delete = 46,
    }
}
