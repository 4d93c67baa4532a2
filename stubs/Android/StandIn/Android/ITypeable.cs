// Stand-in support: a view that takes typed text other than through TextView.Text (the launcher's `type` and `enter`).
namespace StandIn.Android
{
    public interface ITypeable
    {
        void Type(string text);

        void Enter();
    }
}
