/*
 * Places the shadow at x and shrinks and fades it with height y, capped at 1. For example, y 0.5
 * gives scale 0.75 and alpha 0.2, while y of 1 or more gives scale 0.5 and alpha 0.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {

  public SpriteRenderer SPRITE;

  public void UpdateShadow (float x , float y)
  {
    MyGameobjectUtil.SetLocalPositionX(gameObject,x);
    
    float ratio = y / 1.0f;
    if (ratio > 1.0f) {
      ratio = 1.0f;
    }
    
    //影は近いと濃くなる
    float scale = 0.5f + (1.0f - ratio) * 0.5f;
    MyGameobjectUtil.SetLocalScaleXY( SPRITE.gameObject , scale,scale);

    //影の濃さを調整
    Color color = SPRITE.color;
    color.a = (1.0f-ratio)*0.4f;
    SPRITE.color = color;
  }


}
