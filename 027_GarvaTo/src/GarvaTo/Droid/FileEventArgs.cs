/*
 * Carries a single file name, set only by the constructor.
 */
namespace GarvaTo.Droid
{
    public class FileEventArgs
    {
        public string Filename { get; private set; }

        public FileEventArgs(string filename)
        {
            Filename = filename;
        }
    }
}
