/*
 * Plays short frame animations from one sprite sheet, loaded once into a static array shared by
 * every Effect. PlayEffect activates the object, resets the frame count, applies flip and optional
 * tint, and shows the first frame. Each Update then steps to the next frame every 0.08 seconds.
 * When an id has no frame for the current count, the object deactivates itself, which ends the
 * effect.
 */
using UnityEngine;

public class Effect : MonoBehaviour {

  //個数をへらしてあげよう
  private static Sprite[] mSpriteArray = null;
  private SpriteRenderer mSpriteRenderer;

  private EffectId.ID mEffectId;
  private int mCount;
  private float mWaitTime;

  private void Update () {
    UpdateEffect (Time.deltaTime);
  }

  //===

  public void PlayEffect (EffectId.ID id, ColorId.ID color, bool leftFlg) {
    gameObject.SetActive (true);

    mEffectId = id;
    mCount = 0;
    mWaitTime = GetAnimationInterval (id);

    if (mSpriteRenderer == null) {
      mSpriteRenderer = GetComponent<SpriteRenderer> ();
    }

    if (mSpriteRenderer != null) {
      mSpriteRenderer.flipX = leftFlg;
      // ColorId ZERO leaves whatever tint the renderer already has.
      if (color != ColorId.ID.ZERO) {
        mSpriteRenderer.color = ColorMaster.GetColor (color);
      }
    }


    ChangePic (GetPicIndex (id , mCount));
  }
  //===

  private void UpdateEffect (float deltaTime) {
    if (gameObject.activeInHierarchy == false) {
      return;
    }
    // Before the first PlayEffect the wait time is 0, so Update does nothing.
    if (mWaitTime <= 0f) {
      return;
    }

    mWaitTime -= deltaTime;
    if (mWaitTime > 0f) {
      return;
    }

    mCount ++;
    ChangePic (GetPicIndex (mEffectId , mCount));

    mWaitTime = GetAnimationInterval (mEffectId);
  }

  //===

  private static Sprite GetSprite (int index) {
    if (index < 0) {
      return null;
    }
    if (mSpriteArray == null) {
      mSpriteArray = Resources.LoadAll<Sprite> ("Sprites/effect");
    }
    if (index < mSpriteArray.Length) {
      return mSpriteArray [index];
    }
    return null;
  }

  /// <summary>
  /// Maps each id to three consecutive sheet indices: SLASH 0-2, STING 3-5 and PUNCH 6-8. For
  /// example, STING at count 2 gives 5 and at count 3 gives -1. Any other id gives -1 at once.
  /// </summary>
  private int GetPicIndex (EffectId.ID id , int count) {
    if (count < 0) {
      return -1;
    }
    switch (id) {
    case EffectId.ID.SLASH:
      if(count<3){
        return count;
      }
      break;
    case EffectId.ID.STING:
      if (count < 3) {
        return 3+count;
      }
      break;
    case EffectId.ID.PUNCH:
      if (count < 3) {
        return 6+count;
      }
      break;
    }
    return -1;
  }

  private void ChangePic (int index) { 
    Sprite sprite = GetSprite (index);

    if (sprite == null) {
      gameObject.SetActive (false);
    } else {
      if (mSpriteRenderer == null) {
        mSpriteRenderer = GetComponent<SpriteRenderer> ();
      }

      if (mSpriteRenderer != null) {
        mSpriteRenderer.sprite = sprite;
      }
    }
  }

  private float GetAnimationInterval (EffectId.ID id) {
    return 0.08f;
  }
}
