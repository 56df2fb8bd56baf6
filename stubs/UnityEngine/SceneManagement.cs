// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): there are no scene
// files, so a scene is built by the builder that the host registers.
using System;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Builds the named scene; registered by the host.</summary>
		public static Action<string> Builder;

		/// <summary>The name of the scene loaded last.</summary>
		public static string ActiveScene = "";

		static string sPending;

		/// <summary>Takes effect at the end of the frame: every root not kept is destroyed, then the scene is built.</summary>
		public static void LoadScene(string sceneName)
		{
			sPending = sceneName;
		}

		internal static void LoadPending()
		{
			if (sPending == null) return;
			string name = sPending;
			sPending = null;
			Engine.Unload();
			ActiveScene = name;
			Builder(name);
		}
	}
}
