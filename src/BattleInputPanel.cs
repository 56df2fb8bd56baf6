/*
 * Turns pointer events into battle touches. Each handler converts the event's screen position into
 * this panel's local space with InverseTransformPoint and passes that point to the
 * BattleSceneManager's begin, move or end method.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BattleInputPanel : MonoBehaviour
{
    // マネージャー参照
    public BattleSceneManager BATTLE_SCENE_MANAGER;

    public void OnTouchBegan(BaseEventData data)
    {
        // Each handler assumes the event data is a PointerEventData, because the cast gives null
        // for any other kind.
        PointerEventData pointEvent = data as PointerEventData;

        Vector2 localPos = transform.InverseTransformPoint(pointEvent.position);

        BATTLE_SCENE_MANAGER.TouchBegan(localPos);
    }

    public void OnTouchMove(BaseEventData data)
    {
        PointerEventData pointEvent = data as PointerEventData;

        Vector2 localPos = transform.InverseTransformPoint(pointEvent.position);

        BATTLE_SCENE_MANAGER.TouchMove(localPos);
    }

    public void OnTouchEnd(BaseEventData data)
    {
        PointerEventData pointEvent = data as PointerEventData;

        Vector2 localPos = transform.InverseTransformPoint(pointEvent.position);

        BATTLE_SCENE_MANAGER.TouchEnd(localPos);
    }
}
