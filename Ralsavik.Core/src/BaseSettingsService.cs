using MvvmCross.Platform;
using MvvmCross.Plugins.File;
using MvvmCross.Platform.Platform;

namespace Ralsavik.Core
{
	/// <summary>
	/// Settings service for managing (serializing and unserializing) dtos
	/// Structurally:
	/// BaseSettingsService (serializing and unserializing dtos)
	/// SettingsService (managing fields and defaults for both DTOs)
	/// </summary>
	public abstract class BaseSettingsService: BaseService

	{
		/// <summary>
		/// Reads JSON from Setting/filename; a missing or unreadable file gives a
		/// default-constructed T instead.
		/// </summary>
		protected T CreateSettings<T>(string filename) where T:new()
		{
			var filestore = Mvx.Resolve<IMvxFileStore>();
			var converter = Mvx.Resolve<IMvxJsonConverter>();

			var filepath = filestore.PathCombine ("Setting", filename);
			string json; 
			if (filestore.TryReadTextFile (filepath, out json))
				return converter.DeserializeObject<T> (json);

			//if nothing exists we create a new one
			return new T ();
		}

		protected void Save(object settings, string filename)
		{
			var filestore = Mvx.Resolve<IMvxFileStore>();
			var converter = Mvx.Resolve<IMvxJsonConverter>();

			var filepath = filestore.PathCombine("Setting", filename);
			var json = converter.SerializeObject(settings);

			// Folder is created on first save, since reads may run before it exists.
			filestore.EnsureFolderExists("Setting");
			filestore.WriteFile(filepath, json);
		}

	}
}
