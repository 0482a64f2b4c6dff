// Stand-in for the Unity engine's scene module (not available here): a load takes effect at the end of
// the frame (EngineHost.Frame); an unknown scene prints an error line and loads nothing.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public readonly string name;
		public readonly int buildIndex;

		public Scene (string name, int buildIndex)
		{
			this.name = name;
			this.buildIndex = buildIndex;
		}
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene () => EngineHost.activeScene;
		public static void LoadScene (int sceneBuildIndex) => LoadSceneAsync (sceneBuildIndex);
		public static void LoadScene (string sceneName) => LoadSceneAsync (sceneName);
		public static AsyncOperation LoadSceneAsync (string sceneName) => LoadSceneAsync (Array.IndexOf (EngineHost.buildList, sceneName), sceneName);

		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex, string sceneName = null)
		{
			var operation = new AsyncOperation ();
			if (sceneBuildIndex < 0 || sceneBuildIndex >= EngineHost.buildList.Length)
				Console.Error.WriteLine ("Scene '" + (sceneName ?? sceneBuildIndex.ToString ()) + "' couldn't be loaded: it is not in the build list");
			else
				EngineHost.RequestLoad (sceneBuildIndex, operation);
			return operation;
		}
	}
}
