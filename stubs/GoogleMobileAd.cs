// Stand-in for the ad plug-in (not the plug-in's code): no ad service is reached; an interstitial
// is loaded at once and "shown" as a console line, raising the plug-in's events.
using System;
using System.Collections.Generic;

public static class GoogleMobileAd
{
	public static AdEventController controller;

	public static void Init()
	{
		controller = new AdEventController();
	}

	public static void LoadInterstitialAd()
	{
		controller.dispatch("on_interstitial_ad_loaded");
	}

	public static void ShowInterstitialAd()
	{
		controller.dispatch("on_interstitial_ad_opened");
		Console.WriteLine("ad: interstitial shown");
		controller.dispatch("on_interstitial_ad_closed");
	}
}

public class AdEventController
{
	private Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

	public void addEventListener(string eventName, Action listener)
	{
		if (!listeners.ContainsKey(eventName)) {
			listeners[eventName] = new List<Action>();
		}
		listeners[eventName].Add(listener);
	}

	internal void dispatch(string eventName)
	{
		if (listeners.ContainsKey(eventName)) {
			foreach (Action listener in listeners[eventName]) {
				listener();
			}
		}
	}
}
