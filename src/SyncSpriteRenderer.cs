/*
 * Each frame copies the sprite from this object's SpriteRenderer into the nextSprite of its
 * UI2DSprite, so both components must be on the same object.
 */
using UnityEngine;
using AM;
using DeLog;

public class SyncSpriteRenderer : MonoBehaviour {

	private SpriteRenderer mUnitySprite;
	private UI2DSprite mNguiSprite;
	
	void Start () {
		mUnitySprite = GetComponent<SpriteRenderer>();
		mNguiSprite = GetComponent<UI2DSprite>();
	}
	
	void Update () {
		mNguiSprite.nextSprite = mUnitySprite.sprite;
	}
}
