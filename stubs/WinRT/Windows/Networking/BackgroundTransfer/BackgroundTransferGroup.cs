// Stand-in for Windows.Networking.BackgroundTransfer.BackgroundTransferGroup (Windows Runtime).
namespace Windows.Networking.BackgroundTransfer
{
    public sealed class BackgroundTransferGroup
    {
        private BackgroundTransferGroup(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        public BackgroundTransferBehavior TransferBehavior { get; set; }

        public static BackgroundTransferGroup CreateGroup(string name)
        {
            return new BackgroundTransferGroup(name);
        }
    }
}
