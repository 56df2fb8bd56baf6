// Stand-in for the ad service (UnityEngine.Advertisements): there are no ads here. Show answers
// Skipped (the viewer did not finish) unless a test's own call has set another result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>What Show answers; only a test sets it.</summary>
		public static ShowResult NextResult = ShowResult.Skipped;

		public static bool isSupported { get { return true; } }

		public static bool IsReady() { return true; }

		public static void Show(ShowOptions options)
		{
			Console.WriteLine("[ad] shown: " + NextResult);
			options.resultCallback(NextResult);
		}
	}
}
