/*
 * Event data holding a single file name.
 */
using System;

namespace Nokia.Music.Client.Droid
{
    public class FileEventArgs
    {
        public String Filename {get; private set;}

        public FileEventArgs(String filename)
        {
            Filename = filename;
        }
    }
}
