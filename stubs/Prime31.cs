// Stand-ins for Prime31's Android plug-ins, which need a phone and are not rebuilt: Etcetera (alerts, the e-mail
// composer), Play Game Services (achievements, sign-in) and Google In-App Billing. Each prints what it is asked.
// The store answers unpaid: it owns nothing unless a test's own call marks a product bought.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static void showAlert(string title, string message, string positiveButton)
		{
			Console.WriteLine("[Etcetera] showAlert(" + title + ", " + message + ")");
		}

		public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
		{
			// Address, body and isHTML are ignored here; the real composer fills them in.
			Console.WriteLine("[Etcetera] showEmailComposer(" + subject + ")");
		}
	}

	public static class PlayGameServices
	{
		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			Console.WriteLine("[PlayGameServices] unlockAchievement(" + achievementId + ")");
		}

		public static void showAchievements() { Console.WriteLine("[PlayGameServices] showAchievements()"); }
	}

	public static class GoogleIAB
	{
		public static HashSet<string> boughtInTest = new HashSet<string>();

		// The products of these that the player owns.
		public static List<string> queryInventory(string[] skus)
		{
			List<string> owned = skus.Where(boughtInTest.Contains).ToList();
			Console.WriteLine("[GoogleIAB] queryInventory(" + string.Join(", ", skus) + "): owns " + (owned.Count == 0 ? "nothing" : string.Join(", ", owned)));
			return owned;
		}
	}
}
