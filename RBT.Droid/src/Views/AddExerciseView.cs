/*
 * Fragment for creating an exercise that lets the user pick a thumbnail and a larger image from
 * any app that returns images. Each button opens a system chooser with its own request code.
 * OnActivityResult matches that code, scales the returned picture through GetImage and hands the
 * PNG bytes to the view model. The request code is the only link between a click and its result.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using Ralsavik.Droid;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using MvvmCross.Droid.Shared.Attributes;
using RBT.Core.ViewModels;
using RBT.Core;
using Android.Content;
using System.IO;

namespace RBT.Droid.Views
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("rbt.droid.views.AddExerciseView")]
    public class AddExerciseView : BaseFragment<AddExerciseViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.frag_addexercise;
            }
        }

        /// <summary>
        /// Request codes echoed back in OnActivityResult; the two must differ so a result reaches
        /// the right view-model call.
        /// </summary>
        public static readonly int PickThumbnailId = 1000;
        public static readonly int PickImageId = 1001;

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            view.FindViewById<LinearLayout>(Resource.Id.btnSelectThumb).Click += btnSelectThumb_Click;
            view.FindViewById<LinearLayout>(Resource.Id.btnSelectImage).Click += btnSelectImage_Click;
            return view;
        }

        void btnSelectThumb_Click(object sender, System.EventArgs e)
        {
            var imageIntent = new Intent();
            imageIntent.SetType("image/*");
            imageIntent.SetAction(Intent.ActionGetContent);
            StartActivityForResult(Intent.CreateChooser(imageIntent, "Select Picture"), PickThumbnailId);
        }

        void btnSelectImage_Click(object sender, System.EventArgs e)
        {
            var imageIntent = new Intent();
            imageIntent.SetType("image/*");
            imageIntent.SetAction(Intent.ActionGetContent);
            StartActivityForResult(Intent.CreateChooser(imageIntent, "Select Picture"), PickImageId);
        }

        public override void OnActivityResult(int requestCode, int resultCode, Android.Content.Intent data)
        {
            // Cancelled picks and results without an intent are ignored, so the current images
            // stay unchanged.
            if (resultCode != (int)Result.Ok || data == null)
                return;

            if (requestCode == PickThumbnailId)
            {
                // Thumbnails fit into 128 by 128: a 1000 by 500 picture scales by min(0.128,
                // 0.256) = 0.128 to 128 by 64.
                ViewModel.ChangeThumbnail(GetImage(data.Data, 128, 128));
            }

            if (requestCode == PickImageId)
            {
                // Pulled image from gallery
                ViewModel.ChangeImage(GetImage(data.Data, 768, 512));
            }
        }

        /// <summary>
        /// Decodes the picture, scales it to fit within width by height keeping its aspect ratio, and
        /// returns PNG bytes. PNG is lossless, so the quality value 100 has no effect.
        /// </summary>
        byte[] GetImage(Android.Net.Uri uri, int width, int height)
        {
            // The using declaration disposes the input stream when the method returns, after
            // decoding has read it.
            using var stream = Activity.ContentResolver.OpenInputStream(uri);
            var options = new BitmapFactory.Options { InPurgeable = true };

            var original = BitmapFactory.DecodeStream(stream, null, options);
            // The casts to double avoid integer division, which would give 0 for any picture
            // larger than the box. The smaller ratio wins so both sides fit, and it can exceed 1,
            // which enlarges a picture smaller than the box.
            var scale = System.Math.Min((double)width / original.Width, (double)height / original.Height);
            // Each side is rounded to the nearest pixel, and the final false turns off filtering
            // during scaling.
            var image = Bitmap.CreateScaledBitmap(original, (int)System.Math.Round(original.Width * scale), (int)System.Math.Round(original.Height * scale), false);

            // The full-size bitmap is disposed as soon as the scaled copy exists.
            original.Dispose();

            var memStream = new MemoryStream();
            memStream.SetLength(0);
            image.Compress(Bitmap.CompressFormat.Png, 100, memStream);
            image.Dispose();
            System.GC.Collect();
            // ToArray copies the buffer, so closing the stream afterwards leaves the returned
            // bytes intact.
            var bytes = memStream.ToArray();
            memStream.Close();

            return bytes;
        }
    }
}
