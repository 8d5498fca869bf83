/*
 * Edits the exercise held as Current by ExerciseService. Start creates and adds a blank exercise
 * when none is current. Each setter or dialog result changes a field and calls Update at once.
 * Image changes clear the cached file, upload the bytes to the "images" blob container under a
 * name built from the exercise id, and then clear the stored address so the new image is fetched.
 * While an upload runs, the image properties return an empty string.
 */
using System;
using RBT.Core;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using Acr.UserDialogs;
using MvvmCross.Platform;
using System.IO;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.Storage.Blob;
using MvvmCross.Plugins.DownloadCache;
using Microsoft.WindowsAzure.Storage;

namespace RBT.Core.ViewModels
{
	public class AddExerciseViewModel: BaseViewModel
	{
		#region Properties
		public override string Title { get { return Strings.AddExercise; } }
		/// <summary>
		/// Set by UploadImage around the upload. While it is true, SmallImage and BigImage return
		/// an empty string.
		/// </summary>
		bool _isLoadingImage;

		IExerciseService ExerciseService;
		/// <summary>
		/// Reads the service's current exercise on every access, so all properties act on whatever
		/// exercise it holds.
		/// </summary>
		Exercise Exercise {
			get { return ExerciseService.Current; }
		}
		#endregion

		#region Constructors
		public AddExerciseViewModel ()
		{
			ExerciseService = Mvx.Resolve<IExerciseService> ();
			AddMenuItem (Strings.Delete, "ic_delete_white_24dp", Delete, true);
			SubscribeModel<Exercise> ();
		}

		public override async void Start()
		{
			base.Start();
			//Make sure the models are loaded properly
			await WaitForSyncContext ();

			// Only an absent exercise is replaced, so opening this screen on an existing exercise
			// edits that exercise.
			if (Exercise == null) {
				ExerciseService.Current = new Exercise ();				
				ExerciseService.Add (Exercise);
			}
		}
		#endregion

		#region Methods
		public IMvxCommand Delete {
			get { return new MvvmCross.Core.ViewModels.MvxCommand (DoDelete); }
		}

		void DoDelete()
		{
			ExerciseService.Delete (Exercise);
			Close (this);
		}

		public string Name {
			get{ return Exercise.Name; }
		}

		public string SmallImage
		{
			get { return _isLoadingImage? "" : Exercise.SmallImage; }
		}

		public string BigImage
		{
			get { return _isLoadingImage ? "" : Exercise.BigImage; }
		}

		public bool AnkleStrap
		{
			get { return Exercise.NeedsAnkleStrap; }
			set
			{
				Exercise.NeedsAnkleStrap = value;
				ExerciseService.Update (Exercise);
			}
		}

		public bool IsOneSided
		{
			get { return Exercise.IsOneSided; }
			set
			{
				Exercise.IsOneSided = value;
				ExerciseService.Update (Exercise);
			}
		}

		public string SelectedType
		{
			// IntType indexes the resource-name table, and the name found there is passed to this
			// view model's indexer for display text.
			get { return this[Exercise.ExerciseTypeResName[Exercise.IntType] ]; }
		}

		public string SelectedPosition
		{
			get { return this[Exercise.ExercisePosResName[Exercise.IntPosition]]; }
		}

		public IMvxCommand SelectNameCmd {
			get{ return new MvvmCross.Core.ViewModels.MvxCommand (SelectName); }
		}

		void SelectName()
		{
			var config = new PromptConfig {
				Title = Strings.Name,
				InputType = Acr.UserDialogs.InputType.Default,
				Text = Exercise.Name,
				IsCancellable = true,
				OnAction = (res) => {
					// Both language names receive the same text, and Name reads it back through
					// Exercise.Name.
					if (res.Ok) {
						Exercise.NameFr = res.Text;
						Exercise.NameEn = res.Text;
						ExerciseService.Update (Exercise);
					}
				}
			};
			UserDialogs.Instance.Prompt (config);
		}

		public IMvxCommand SelectMuscleCmd {
			get { return new MvvmCross.Core.ViewModels.MvxCommand (SelectMuscle); }
		}

		void SelectMuscle()
		{
			var config = new ActionSheetConfig () {
				Title = "Select the muscle group this exercise targets"
			};
			// These types are stored in IntType and used to index Exercise.ExerciseTypeResName,
			// so the order must match that table.
			config.Add (Strings.Legs, () => { SelectMuscle (Exercise.ExerciseType.Legs); });
			config.Add (Strings.Core, () => { SelectMuscle (Exercise.ExerciseType.Core); });
			config.Add (Strings.Back, () => { SelectMuscle (Exercise.ExerciseType.Back); });
			config.Add (Strings.Chest, () => { SelectMuscle (Exercise.ExerciseType.Chest); });
			config.Add (Strings.Arms, () => { SelectMuscle (Exercise.ExerciseType.Arms); });
			config.Add (Strings.Shoulders, () => { SelectMuscle (Exercise.ExerciseType.Shoulders); });

			UserDialogs.Instance.ActionSheet (config);
		}

		void SelectMuscle(Exercise.ExerciseType muscle)
		{
			// The chosen muscle group is saved at once.
			Exercise.Type = muscle;
			ExerciseService.Update (Exercise);
		}

		public IMvxCommand SelectAnchorPointCmd {
			get { return new MvvmCross.Core.ViewModels.MvxCommand (SelectAnchorPoint); }
		}

		void SelectAnchorPoint()
		{
			var config = new ActionSheetConfig () {
				Title = "Select the position to anchor the bands"
			};
			config.Add (Strings.LowOrFeet, () => { SelectPosition (Exercise.PositionType.LowOrFeet); });
			config.Add (Strings.Feet, () => { SelectPosition (Exercise.PositionType.Feet); });
			config.Add (Strings.Low, () => { SelectPosition (Exercise.PositionType.Low); });
			config.Add (Strings.Medium, () => { SelectPosition (Exercise.PositionType.Medium); });
			config.Add (Strings.High, () => { SelectPosition (Exercise.PositionType.High); });
			UserDialogs.Instance.ActionSheet (config);
		}

		void SelectPosition(Exercise.PositionType position)
		{
			// The chosen anchor position is saved at once.
			Exercise.Position = position;
			ExerciseService.Update (Exercise);
		}

		/// <summary>
		/// The small image uses the exercise id plus "_a.png", so an id of 12 writes "12_a.png".
		/// The old cached file is cleared first so that it is not shown again.
		/// </summary>
		public async void ChangeThumbnail(byte[] image)
		{
			//Delete old image in the cache
			Mvx.Resolve<IMvxFileDownloadCache> ().Clear (Exercise.SmallImage); 

			//Upload new image
			var uploaded = await UploadImage (Exercise.Id + "_a.png", image);

			// Reset small image url for the new image to appear, once it is stored
			if (uploaded && !String.IsNullOrEmpty (Exercise.SmallImageUrl)) {
				Exercise.SmallImageUrl = "";
				ExerciseService.Update (Exercise).Forget ();
			}
			//Raise all changed properties (because the images won't change for boolean change db update)
			this.RaiseAllPropertiesChanged ();
		}

		/// <summary>
		/// Same steps as ChangeThumbnail, for the big image under the "_b.png" name.
		/// </summary>
		public async void ChangeImage(byte[] image)
		{
			//Delete old image in the cache
			Mvx.Resolve<IMvxFileDownloadCache> ().Clear (Exercise.BigImage); 

			var uploaded = await UploadImage (Exercise.Id + "_b.png", image);


			// Reset big image url for the new image to appear, once it is stored
			if (uploaded && !String.IsNullOrEmpty (Exercise.BigImageUrl)) {
				Exercise.BigImageUrl = "";
				ExerciseService.Update (Exercise).Forget ();
			}
			//Raise all changed properties (because the images won't change for boolean change db update)
			this.RaiseAllPropertiesChanged ();
		}

		/// <summary>
		/// Raises change events before the upload so bound images go blank. It clears the flag
		/// afterwards without raising events, so callers raise them, as both Change methods do. It
		/// returns true only when the delete and the upload both finish without throwing.
		/// </summary>
		public async Task<bool> UploadImage(string blobName, byte[] bytes)
		{
			//Warn the UI thread that image is loading
			_isLoadingImage = true;
			RaiseAllPropertiesChanged ();

			// Account settings come from the STORAGE_CONNECTION_STRING environment variable, with
			// a built-in string when it is unset.
			CloudStorageAccount cloudStorageAccount = CloudStorageAccount.Parse(Environment.GetEnvironmentVariable("STORAGE_CONNECTION_STRING") ?? "DefaultEndpointsProtocol=https;AccountName=examplestorage;AccountKey=YOUR_STORAGE_ACCOUNT_KEY;BlobEndpoint=https://blob.storage.example/;TableEndpoint=https://table.storage.example/;QueueEndpoint=https://queue.storage.example/;FileEndpoint=https://file.storage.example/");
			CloudBlobClient blobclient = cloudStorageAccount.CreateCloudBlobClient();
			var container = blobclient.GetContainerReference("images");

			var uploaded = false;
			try {
				CloudBlockBlob blockBlob = container.GetBlockBlobReference(blobName);

				// Any blob already under this name is removed before writing.
				await blockBlob.DeleteIfExistsAsync ();
				using (MemoryStream memStream = new MemoryStream (bytes.Length)) {
					memStream.Write (bytes, 0, bytes.Length);
					// Writing leaves the position at the end, so it is rewound for the upload to
					// read from the first byte.
					memStream.Position = 0;
					await blockBlob.UploadFromStreamAsync (memStream);
				}
				uploaded = true;
			} catch(Exception) {
				//a failed upload keeps the old image address
			}

			//Warn the UI thread that image is available
			_isLoadingImage = false;
			return uploaded;
		}
		#endregion
	}
}
