// Stand-in for Windows.System.UserProfile.LockScreen (Windows Runtime): the lock screen picture is a
// copy kept in LockScreen/ under the stand-in's data folder (see ApplicationData); before the app sets
// one, the original picture is the ms-appx image "LockScreen/original.jpg".
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Windows.System.UserProfile
{
    public static class LockScreen
    {
        public static Uri OriginalImageFile
        {
            get { return new Uri("ms-appx:///LockScreen/original.jpg"); }
        }

        public static IAsyncAction SetImageFileAsync(IStorageFile value)
        {
            string path = value.Path;
            return AsyncInfo.Run(async token =>
            {
                using (var source = global::System.IO.File.OpenRead(path))
                {
                    await Save(source);
                }
            });
        }

        public static IAsyncAction SetImageStreamAsync(IRandomAccessStream value)
        {
            return AsyncInfo.Run(async token =>
            {
                using (var source = value.CloneStream().AsStream())
                {
                    await Save(source);
                }
            });
        }

        private static async Task Save(Stream source)
        {
            string path = global::System.IO.Path.Combine(ApplicationData.Current.RootPath, "LockScreen", "current.img");
            Directory.CreateDirectory(global::System.IO.Path.GetDirectoryName(path));
            using (var target = global::System.IO.File.Create(path))
            {
                await source.CopyToAsync(target);
            }

            Console.Error.WriteLine("[lockscreen] picture set");
        }
    }
}
