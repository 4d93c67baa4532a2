/*
 * Event arguments that carry one progress value, set at construction and exposed through a
 * read-only property.
 */
using System;

namespace GarvaTo.Features.Download
{
    public class ProgressEventArgs : EventArgs
    {
        private readonly double _progress;

        public double Progress
        {
            get { return _progress; }
        }

        public ProgressEventArgs(double progress)
        {
            _progress = progress;
        }
    }
}
