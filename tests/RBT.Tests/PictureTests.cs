/*
 * Drives the exercise editor through the host as a pro user: it picks one 1000x500 PNG as both
 * thumbnail and image. It then checks that each is scaled, uploaded to the local development
 * storage's images container and shown as its URL. Afterwards it breaks the storage connection
 * string for one upload and checks that a starter exercise keeps its hosted picture. Dispose
 * removes the recorded purchase after each test, because xUnit builds a new instance per test and
 * disposes it afterwards, so later tests start on the free edition.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Widget;
using Microsoft.WindowsAzure.Storage;
using MvvmCross.Platform;
using RBT.Core;
using SkiaSharp;
using Xamarin.InAppBilling;
using Xunit;

namespace RBT.Tests
{
	// Needs Azurite on 127.0.0.1:10000 (stubs/azurite/start.sh; .ci/run starts it).
	public class PictureTests : IDisposable
	{
		public void Dispose()
		{
			InAppBillingStandIn.ClearPurchasesForTest();
		}

		[Fact]
		public async Task PicturesPickedForTheThumbnailAndTheImageAreScaledUploadedAndShown()
		{
			Environment.SetEnvironmentVariable("STORAGE_CONNECTION_STRING", "UseDevelopmentStorage=true");
			// The purchase is recorded before the device starts so the start can verify it. The
			// wait then polls until IsPro turns true, because the verification finishes
			// asynchronously after start.
			InAppBillingStandIn.RecordPurchaseForTest("pro_edition");
			var host = Device.Start().Host;
			Device.Wait(() => Mvx.Resolve<IUserService>().IsPro);
			var file = Path.Combine(Device.NewFolder(), "wide.png");
			// A 2:1 source shows the aspect ratio is kept: width 1000 scaled to 128 gives height
			// 500 * 128 / 1000 = 64, and width 768 gives 384.
			using (var wide = new SKBitmap(1000, 500))
				File.WriteAllBytes(file, wide.Encode(SKEncodedImageFormat.Png, 100).ToArray());
			host.Drawer("Exercises");
			host.Tap("btnAdd");
			host.Tap("btnSelectThumb");
			host.Picture(file);
			host.Tap("btnSelectImage");
			host.Picture(file);

			var exercise = host.Get(() => Mvx.Resolve<IExerciseService>().Current);
			var images = CloudStorageAccount.DevelopmentStorageAccount.CreateCloudBlobClient().GetContainerReference("images");
			// Each tuple holds the blob name, the view that shows the URL, the URL stored on the
			// exercise and the expected pixel size. The thumbnail goes to <id>_a.png at 128x64 and
			// the image to <id>_b.png at 768x384.
			foreach (var (name, view, shown, width, height) in new[] { (exercise.Id + "_a.png", "smallImage", exercise.SmallImage, 128, 64), (exercise.Id + "_b.png", "bigImage", exercise.BigImage, 768, 384) })
			{
				Assert.EndsWith("/images/" + name, shown);
				Assert.Equal(shown, ((TextView)host.Find(view)).Text);
				var blob = images.GetBlockBlobReference(name);
				// The upload may finish after the screen already shows the URL, so the test polls
				// until the blob exists before decoding it.
				Device.Wait(() => blob.ExistsAsync().Result);
				using var png = SKBitmap.Decode(await blob.OpenReadAsync());
				Assert.Equal((width, height), (png.Width, png.Height));
			}

			// A failed upload keeps a starter exercise's hosted picture.
			host.Back();
			// Row "1.1" is the first exercise of the first group, one of the starter exercises,
			// whose picture URL is captured before the failing upload.
			host.Row("expandableListView", "1.1");
			var starter = host.Get(() => Mvx.Resolve<IExerciseService>().Current);
			var hosted = starter.SmallImageUrl;
			// Same endpoint and account name but another account key, so the upload of the next
			// picture fails.
			Environment.SetEnvironmentVariable("STORAGE_CONNECTION_STRING", "DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;AccountKey=d3Jvbmc=;BlobEndpoint=http://127.0.0.1:10000/devstoreaccount1;");
			host.Tap("btnSelectThumb");
			host.Picture(file);
			// Environment variables are process-wide, so the development connection string is
			// restored before asserting and before other tests run.
			Environment.SetEnvironmentVariable("STORAGE_CONNECTION_STRING", "UseDevelopmentStorage=true");
			Assert.Equal(hosted, starter.SmallImageUrl);
			Assert.Equal(hosted, ((TextView)host.Find("smallImage")).Text);
		}
	}
}
