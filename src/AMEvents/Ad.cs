/*
 * Static events announce ad callbacks in three groups: general ads, interstitials and banners.
 * Each On method raises its matching event, and the Interstitial class also passes its loaded
 * check and mandatory show straight on to AMEvents.
 */
using System;
using UnityEngine;

namespace AMEvents
{
	public class Ad
	{
		public static event Action Unknown;
		public static void OnAdUnknown()
		{
			// Raising an event with no subscribers would throw, so each raise checks for null
			// first.
			if( Unknown != null )
				Unknown();
		}

		public class Interstitial
		{
			public static event Action Impression;
			public static event Action Loaded;
			/// <summary>
			/// This event is separate from the outer Ad.Unknown, so a handler on one does not
			/// receive the other.
			/// </summary>
			public static event Action Unknown;
			
			public static void OnInterstitialImpression()
			{
				if( Impression != null )
					Impression();
			}
			public static void OnInterstitialLoaded()
			{
				if( Loaded != null )
					Loaded();
			}
			public static void OnInterstitialUnknown()
			{
				if( Unknown != null )
					Unknown();
			}
			public static bool IsInterstitialLoaded()
			{
				return AMEvents.IsInterstitialLoaded();
			}
			public static void ShowMandatoryInterstitial()
			{
				AMEvents.ShowMandatoryInterstitial();
			}
		}
		
		public class Banner
		{
			public static event Action Impression;
			public static event Action Click;
			public static event Action Unknown;
			
			public static void OnBannerClick()
			{
				if( Click != null )
					Click();
			}
			public static void OnBannerImpression()
			{
				if( Impression != null )
					Impression();
			}
			public static void OnBannerUnknown()
			{
				if( Unknown != null )
					Unknown();
			}
		}
	}
}
