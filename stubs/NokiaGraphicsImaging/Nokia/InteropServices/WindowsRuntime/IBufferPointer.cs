// Stand-in for Nokia.InteropServices.WindowsRuntime.IBufferPointer (imaging SDK): memory given by address and length.
namespace Nokia.InteropServices.WindowsRuntime
{
    public interface IBufferPointer
    {
        uint Length { get; }

        int Ptr { get; }
    }
}
