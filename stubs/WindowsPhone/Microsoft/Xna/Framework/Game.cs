// Stand-in for Microsoft.Xna.Framework.Game (XNA on Windows Phone): Silverlight apps create one only to call Exit,
// which ends the application.
namespace Microsoft.Xna.Framework
{
    public class Game
    {
        public void Exit()
        {
            var application = System.Windows.Application.Current;
            if (application != null)
            {
                application.Terminate();
            }
        }
    }
}
