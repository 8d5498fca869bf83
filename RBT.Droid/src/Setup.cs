using Acr.UserDialogs;
using Android.Content;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Platform;
using Ralsavik.Core;
using Ralsavik.Droid;
using Ralsavik.Watch;
using Ralsavik.Wear;
using RBT.Core;

namespace RBT.Droid
{
    /// <summary>
    /// The app's start: the platform services are registered before App loads its plugins, since
    /// App.LoadPlugins already needs the watch central.
    /// </summary>
    public class Setup : MvxAndroidSetup
    {
        // Placeholder store data: the real product id and licence key pieces are not part of the sources.
        const string ProductId = "pro_edition";
        static readonly string[] KeyPieces = { "PLACEHOLDER" };
        static readonly int[] KeySections = { 0 };

        public Setup(Context applicationContext)
            : base(applicationContext)
        {
        }

        protected override IMvxApplication CreateApp()
        {
            return new App();
        }

        protected override IMvxTrace CreateDebugTrace()
        {
            return new DebugTrace();
        }

        protected override void InitializeFirstChance()
        {
            base.InitializeFirstChance();
            var azure = new AzureSpecificService();
            azure.Init();
            Mvx.RegisterSingleton<IAzureSpecificService>(azure);
            Mvx.RegisterSingleton<IProEditionService>(new GooglePlayProEditionService(ProductId, KeyPieces, KeySections));
            var watches = new WatchCentral();
            watches.AddWatch(new AndroidWear(ApplicationContext));
            Mvx.RegisterSingleton<IWatchCentral>(watches);
            Mvx.RegisterSingleton<ISoundPlayer>(new SoundPlayer());
            Mvx.RegisterSingleton<IAdNetwork>(new AdNetwork());
            Mvx.RegisterSingleton<ICurrentDialogActivity>(new CurrentDialogActivity());
            UserDialogs.Instance = new MuUserDialogsImpl(() => Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity);
        }
    }
}
