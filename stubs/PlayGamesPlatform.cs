/*
 * Stand-in for the Play Games sign-in plug-in (a sign-in service, not rebuilt): Activate makes it
 * the social platform that UnityEngine.Social stands in for; nothing else.
 */
using System;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static bool activated;

		public static void Activate() {
			activated = true;
			Console.WriteLine("Play Games: activated");
		}
	}
}
