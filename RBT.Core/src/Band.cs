/*
 * Band model holding a weight range and a color, with the color stored as a single ARGB integer
 * and exposed as an MvxColor.
 */
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Plugins;
using MvvmCross.Platform.UI;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Microsoft.WindowsAzure.Storage.Table;

namespace RBT.Core
{
	public class Band:BasePrivateModel
	{
		public float MinWeight {get;set;}
		public float MaxWeight {get;set;}
		public int IntColor {get;set;}
		/// <summary>
		/// Midpoint of the range; the 5 and 7 defaults give 6.
		/// </summary>
		public float AverageWeight
		{
			get { return (MinWeight + MaxWeight) / 2.0f; }
		}
		public Band()
		{
			MinWeight = 5.0f;
			MaxWeight = 7.0f;
			Color = new MvxColor(255,0,0,255);
		}

		/// <summary>
		/// Kept out of table storage and JSON; IntColor holds the value, so each get builds a new
		/// MvxColor from it.
		/// </summary>
		[IgnoreProperty]
		[JsonIgnore]
		public MvxColor Color
		{
			get
			{
				return new MvxColor(IntColor);
			}
			set
			{
				IntColor = value.ARGB;
			}
		}
	}
}
