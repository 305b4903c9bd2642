// Replacement for the NGUI members that the scripts call; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
	public Color color;
}

public class UISprite : MonoBehaviour {
	public string spriteName;

	// Only sizes the drawing, so it has nothing to do here.
	public void MakePixelPerfect () { }
}

public class UIPlaySound : MonoBehaviour {
	public float volume = 1f;
}

public class UIPopupList : MonoBehaviour {
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue;

	// A new value makes this list current and runs onChange.
	public string value {
		get { return mValue; }
		set {
			if (mValue == value) return;
			mValue = value;
			current = this;
			foreach (EventDelegate d in onChange.ToArray()) d.callback();
		}
	}
}

public class EventDelegate {
	public delegate void Callback ();
	internal Callback callback;

	public static void Add (List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate { callback = callback }); }
}

public static class NGUITools {
	public static void SetActive (GameObject go, bool state) { go.SetActive(state); }
}

public static class Localization {
	public static string[] knownLanguages;
	public static string language;
}
