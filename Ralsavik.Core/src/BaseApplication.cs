/*
 * Application base that makes each derived app supply the string resources and culture the view
 * models fall back to. It registers every creatable type whose name ends in Repository or Service
 * against its interfaces as a lazy singleton, built on first resolve and then shared.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;
using System.Globalization;
using System.Resources;

namespace Ralsavik.Core
{
	public abstract class BaseApplication : MvxApplication
	{
	    public abstract ResourceManager StringsResourceManager { get; }
        public abstract CultureInfo Culture { get; }

		public override void Initialize()
		{
            base.Initialize();
			CreatableTypes().EndingWith("Repository").AsInterfaces().RegisterAsLazySingleton();
			CreatableTypes().EndingWith("Service").AsInterfaces().RegisterAsLazySingleton();
		}
	}
}
