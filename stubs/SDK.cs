// Stand-in for the ad and platform SDK: ads are not rebuilt, each call prints one line.
using System;
using UnityEngine;

public static class SDK {
	public static void BannerAdShow() { Console.WriteLine("SDK: banner ad shown"); }
	public static void CloseBannerAd() { Console.WriteLine("SDK: banner ad closed"); }
	public static void GameADprestrain(int id) { Console.WriteLine("SDK: ad " + id + " preloaded"); }
	public static void GameADshow(int id) { Console.WriteLine("SDK: ad " + id + " shown"); }

	public static void QuiteGame() {
		Console.WriteLine("SDK: quit");
		Application.Quit();
	}
}
