/*
 * Carries one progress value for a download progress notification; the value is fixed at
 * construction and read through Progress.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Nokia.Music.Features.Download
{
    public class ProgressEventArgs
    {
        private readonly double _progress;

        public double Progress
        {
            get
            {
                return _progress;
            }
        }

        public ProgressEventArgs(double progress)
        {
            _progress = progress;
        }
    }
}
