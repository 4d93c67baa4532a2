// Stand-in support: a drawable from the app's resources (named by its Resource.Drawable entry).
using Android.Graphics.Drawables;

namespace StandIn.Android
{
    public sealed class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }

        public override string Describe()
        {
            return "@" + (AndroidHost.Resources?.KindOf(Id) ?? "drawable") + "/" + (AndroidHost.Resources?.NameOf(Id) ?? Id.ToString());
        }
    }
}
