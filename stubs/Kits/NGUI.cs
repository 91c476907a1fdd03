// Stand-in for the NGUI UI kit: 2D sprite, alpha tween, NGUITools and the inventory example kit.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Imitates a few NGUI classes. Unlike NGUI, TweenAlpha.onFinished holds System.Action rather than
/// EventDelegate, and InvGameItem.Quality declares no values.
/// </summary>
public class UI2DSprite : MonoBehaviour {
	public Sprite sprite2D, nextSprite;

	void Update () {
		if (nextSprite != null) {
			sprite2D = nextSprite;
			nextSprite = null;
		}
	}
}

public class TweenAlpha : MonoBehaviour {
	public float from, to = 1, duration = 1, value = 1;
	public List<System.Action> onFinished = new List<System.Action>();
	float elapsed;

	public static TweenAlpha Begin (GameObject go, float duration, float alpha) {
		TweenAlpha t = go.GetComponent<TweenAlpha>();
		if (t == null) {
			t = go.AddComponent<TweenAlpha>();
		}
		t.value = go.renderer != null ? go.renderer.material.color.a : t.value;
		t.from = t.value;
		t.to = alpha;
		t.duration = duration;
		t.elapsed = 0;
		t.enabled = true;
		return t;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float f = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
		value = from + (to - from) * f;
		if (renderer != null) {
			Color c = renderer.material.color;
			c.a = value;
			renderer.material.color = c;
		}
		if (f >= 1) {
			// Callbacks run once; they may Begin again.
			enabled = false;
			List<System.Action> done = new List<System.Action>(onFinished);
			onFinished.Clear();
			foreach (System.Action a in done) {
				a();
			}
		}
	}
}

public static class NGUITools {
	// Both ends included.
	public static int RandomRange (int min, int max) {
		return min >= max ? min : Random.Range(min, max + 1);
	}
}

public class InvBaseItem {
	public int id16;
	public int minItemLevel = 1, maxItemLevel = 50;
}

public class InvGameItem {
	public enum Quality {
	}

	public Quality quality;
	public int itemLevel = 1, baseItemID;
	public InvBaseItem baseItem;

	public InvGameItem (int id, InvBaseItem bi) {
		baseItemID = id;
		baseItem = bi;
	}
}

public class InvDatabase : MonoBehaviour {
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvBaseItem FindByID (int id) {
		foreach (InvDatabase db in FindObjectsOfType<InvDatabase>()) {
			InvBaseItem item = db.items.Find(i => i.id16 == id);
			if (item != null) {
				return item;
			}
		}
		return null;
	}
}

public class InvEquipment : MonoBehaviour {
	public List<InvGameItem> equippedItems = new List<InvGameItem>();

	// One per base item; returns the one replaced
	public InvGameItem Equip (InvGameItem item) {
		int i = equippedItems.FindIndex(e => e.baseItemID == item.baseItemID);
		if (i < 0) {
			equippedItems.Add(item);
			return null;
		}
		InvGameItem old = equippedItems[i];
		equippedItems[i] = item;
		return old;
	}
}
