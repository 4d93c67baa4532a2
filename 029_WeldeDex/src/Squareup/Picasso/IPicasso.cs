/*
 * Binds several Picasso callback and extension interfaces, covering load targets, a bitmap cache,
 * completion callbacks, a downloader and bitmap transformations. Each one lets managed classes
 * implement the Java contract, or lets C# call a Java implementation through the invoker type
 * named in its registration. None of these interfaces refers to another, and none holds state, so
 * they can be implemented independently.
 */
using Android.Runtime;
using Android.Graphics;
using System;
using Android.Graphics.Drawables;
using Android.Net;
using Squareup.Picasso;

namespace Squareup.Picasso
{
    [global::Android.Runtime.RegisterAttribute("com/squareup/picasso/Target", "", "Squareup.Picasso.ITargetInvoker")]
    public interface ITarget : global::Android.Runtime.IJavaObject
    {
        [global::Android.Runtime.RegisterAttribute ("onBitmapFailed", "(Landroid/graphics/drawable/Drawable;)V", "GetOnBitmapFailed_Landroid_graphics_drawable_Drawable_Handler:Squareup.Picasso.ITargetInvoker, Nokia.Music.Droid.LibraryBindings")]
        void OnBitmapFailed (Drawable p0);
        
        /// <summary>
        /// The "$" in Picasso$LoadedFrom marks a nested Java type, LoadedFrom inside Picasso, which
        /// surfaces here as the nested managed type Picasso.LoadedFrom.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("onBitmapLoaded", "(Landroid/graphics/Bitmap;Lcom/squareup/picasso/Picasso$LoadedFrom;)V", "GetOnBitmapLoaded_Landroid_graphics_Bitmap_Lcom_squareup_picasso_Picasso_LoadedFrom_Handler:Squareup.Picasso.ITargetInvoker, Nokia.Music.Droid.LibraryBindings")]
        void OnBitmapLoaded (Bitmap p0, Picasso.LoadedFrom p1);
        
        [global::Android.Runtime.RegisterAttribute ("onPrepareLoad", "(Landroid/graphics/drawable/Drawable;)V", "GetOnPrepareLoad_Landroid_graphics_drawable_Drawable_Handler:Squareup.Picasso.ITargetInvoker, Nokia.Music.Droid.LibraryBindings")]
        void OnPrepareLoad (Drawable p0);
    }
    
    /// <summary>
    /// Cache entries are keyed by string. Get takes a key and returns a Bitmap, and Set takes the
    /// key first and the bitmap second, matching the order in its JNI signature.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/squareup/picasso/Cache", "", "Squareup.Picasso.ICacheInvoker")]
    public interface ICache : global::Android.Runtime.IJavaObject
    {
        [global::Android.Runtime.RegisterAttribute ("clear", "()V", "GetClearHandler:Squareup.Picasso.ICacheInvoker, Nokia.Music.Droid.LibraryBindings")]
        void Clear ();

        [global::Android.Runtime.RegisterAttribute ("clearKeyUri", "(Ljava/lang/String;)V", "GetClearKeyUri_Ljava_lang_String_Handler:Squareup.Picasso.ICacheInvoker, Nokia.Music.Droid.LibraryBindings")]
        void ClearKeyUri (string p0);

        [global::Android.Runtime.RegisterAttribute ("get", "(Ljava/lang/String;)Landroid/graphics/Bitmap;", "GetGet_Ljava_lang_String_Handler:Squareup.Picasso.ICacheInvoker, Nokia.Music.Droid.LibraryBindings")]
        Bitmap Get (string p0);

        /// <summary>
        /// MaxSize and Size are parameterless "()I" members but are bound as methods, not
        /// properties, so callers write cache.Size().
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("maxSize", "()I", "GetMaxSizeHandler:Squareup.Picasso.ICacheInvoker, Nokia.Music.Droid.LibraryBindings")]
        int MaxSize ();

        [global::Android.Runtime.RegisterAttribute ("set", "(Ljava/lang/String;Landroid/graphics/Bitmap;)V", "GetSet_Ljava_lang_String_Landroid_graphics_Bitmap_Handler:Squareup.Picasso.ICacheInvoker, Nokia.Music.Droid.LibraryBindings")]
        void Set (string p0, Bitmap p1);

        [global::Android.Runtime.RegisterAttribute ("size", "()I", "GetSizeHandler:Squareup.Picasso.ICacheInvoker, Nokia.Music.Droid.LibraryBindings")]
        int Size ();

    }
    
    [global::Android.Runtime.RegisterAttribute("com/squareup/picasso/Callback", "", "Squareup.Picasso.ICallbackInvoker")]
    public interface ICallback : global::Android.Runtime.IJavaObject
    {
        [global::Android.Runtime.RegisterAttribute ("onError", "()V", "GetOnErrorHandler:Squareup.Picasso.ICallbackInvoker, Nokia.Music.Droid.LibraryBindings")]
        void OnError ();

        [global::Android.Runtime.RegisterAttribute ("onSuccess", "()V", "GetOnSuccessHandler:Squareup.Picasso.ICallbackInvoker, Nokia.Music.Droid.LibraryBindings")]
        void OnSuccess ();

    }
    
    [global::Android.Runtime.RegisterAttribute("com/squareup/picasso/Downloader", "", "Squareup.Picasso.IDownloaderInvoker")]
    public interface IDownloader : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// Android.Net.Uri is fully qualified because both System and Android.Net are imported, and
        /// each defines a Uri, so the bare name would be ambiguous. The nested Java type
        /// Downloader$Response is bound as DownloaderResponse, and the int argument crosses
        /// unchanged.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("load", "(Landroid/net/Uri;I)Lcom/squareup/picasso/Downloader$Response;", "GetLoad_Landroid_net_Uri_IHandler:Squareup.Picasso.IDownloaderInvoker, Nokia.Music.Droid.LibraryBindings")]
        DownloaderResponse Load (global::Android.Net.Uri p0, int p1);

        [global::Android.Runtime.RegisterAttribute ("shutdown", "()V", "GetShutdownHandler:Squareup.Picasso.IDownloaderInvoker, Nokia.Music.Droid.LibraryBindings")]
        void Shutdown ();

    }

    [global::Android.Runtime.RegisterAttribute("com/squareup/picasso/Transformation", "", "Squareup.Picasso.ITransformationInvoker")]
    public interface ITransformation : global::Android.Runtime.IJavaObject
    {
        /// <summary>
        /// Key returns a string with no arguments, while Transform takes one Bitmap and returns a
        /// Bitmap, as its signature "(Landroid/graphics/Bitmap;)Landroid/graphics/Bitmap;" shows.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("key", "()Ljava/lang/String;", "GetKeyHandler:Squareup.Picasso.ITransformationInvoker, Nokia.Music.Droid.LibraryBindings")]
        string Key ();

        [global::Android.Runtime.RegisterAttribute ("transform", "(Landroid/graphics/Bitmap;)Landroid/graphics/Bitmap;", "GetTransform_Landroid_graphics_Bitmap_Handler:Squareup.Picasso.ITransformationInvoker, Nokia.Music.Droid.LibraryBindings")]
        Bitmap Transform (Bitmap p0);

    }
}
