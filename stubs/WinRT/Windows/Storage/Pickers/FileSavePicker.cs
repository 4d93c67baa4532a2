// Stand-in for Windows.Storage.Pickers.FileSavePicker (Windows Runtime): no one picks here, so the
// picker takes what it suggests: the suggested name with the first offered file type, in the
// suggested library (music or pictures; otherwise the pictures library), a unique name if taken.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;

namespace Windows.Storage.Pickers
{
    public sealed class FileSavePicker
    {
        public FileSavePicker()
        {
            this.FileTypeChoices = new Dictionary<string, IList<string>>();
        }

        public PickerLocationId SuggestedStartLocation { get; set; }

        public string SuggestedFileName { get; set; }

        public IDictionary<string, IList<string>> FileTypeChoices { get; private set; }

        public IAsyncOperation<StorageFile> PickSaveFileAsync()
        {
            var folder = this.SuggestedStartLocation == PickerLocationId.MusicLibrary ? KnownFolders.MusicLibrary : KnownFolders.PicturesLibrary;
            string extension = this.FileTypeChoices.Values.SelectMany(v => v).FirstOrDefault() ?? string.Empty;
            string name = (string.IsNullOrWhiteSpace(this.SuggestedFileName) ? "Untitled" : this.SuggestedFileName) + extension;
            foreach (char bad in global::System.IO.Path.GetInvalidFileNameChars())
            {
                name = name.Replace(bad, '_');
            }

            Console.Error.WriteLine("[picker] save as " + global::System.IO.Path.Combine(folder.Path, name));
            return AsyncInfo.Run(token => folder.CreateFileAsync(name, CreationCollisionOption.GenerateUniqueName).AsTask(token));
        }
    }
}
