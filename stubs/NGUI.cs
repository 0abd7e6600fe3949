// A small working replacement for the NGUI members that the game calls, not NGUI itself: labels
// hold their text, bars and sliders hold a value from 0 to 1 and call their onChange handlers when it changes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UIProgressBar : MonoBehaviour {
	/// <summary>The bar whose onChange handlers are running.</summary>
	public static UIProgressBar current;
	public List<Action> onChange = new List<Action>();
	float mValue;

	public float value {
		get { return mValue; }
		set {
			float v = Math.Clamp(value, 0f, 1f);
			if (v == mValue) return;
			mValue = v;
			current = this;
			foreach (var handler in onChange) handler();
			current = null;
		}
	}
}

public class UISlider : UIProgressBar { }

public class UICamera : MonoBehaviour {
	/// <summary>The camera that turns the pointer into the interface's world points.</summary>
	public static Camera currentCamera;
}
