using Nokia.Entertainment.Music.Client.Models.Application;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Nokia.Entertainment.Music.Client.Models.Application
{
    public interface IProgressToken : IDisposable
    {
        bool HasCompleted { get; }
        Guid Id { get; }
        bool HasExpired { get; }
        void Dispose();
    }
}
