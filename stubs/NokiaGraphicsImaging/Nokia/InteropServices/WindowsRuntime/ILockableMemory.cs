// Stand-in for Nokia.InteropServices.WindowsRuntime.ILockableMemory (imaging SDK): memory the SDK pins while it reads it.
namespace Nokia.InteropServices.WindowsRuntime
{
    public interface ILockableMemory
    {
        uint Length { get; }

        long Lock();

        void Unlock();
    }
}
