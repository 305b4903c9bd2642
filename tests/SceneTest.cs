using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine stand-in holds one static scene: each test begins from an empty one, as a newly
// loaded level would, and sets the prefs it reads.
public abstract class SceneTest {
	protected SceneTest () {
		GameObject.scene.Clear();
		Resources.objects.Clear();
		Input.keysUp.Clear();
		Input.touches = new Touch[0];
		Time.timeSinceLevelLoad = 0f;
		Application.loadedLevelName = "";
	}

	protected static T Make<T> (string name, Transform parent = null) where T : Component, new() {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	protected static void Click (Component button) {
		button.gameObject.SendMessage("OnClick");
	}

	// A UILabel with a LangLabel, as the menu's labels are built.
	protected static UILabel LangText (string name, Transform parent, string en, string ru) {
		UILabel label = Make<UILabel>(name, parent);
		LangLabel lang = label.gameObject.AddComponent<LangLabel>();
		lang.text_EN = en;
		lang.text_RU = ru;
		return label;
	}
}
