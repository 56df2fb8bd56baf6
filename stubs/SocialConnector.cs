// Stand-in for the share plug-in (SocialConnector): there is no share sheet here, so what would be
// shared is printed.
using System;

namespace SocialConnector
{
	public static class SocialConnector
	{
		public static void Share(string text, string url, string imagePath)
		{
			Console.WriteLine("[share] " + text + " | " + url + " | " + imagePath);
		}
	}
}
