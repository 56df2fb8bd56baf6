/*
 * Keeps one battle background visible at a time. ChangeField picks the list entry whose position
 * matches the field id, hides every other entry and initialises the chosen one. UpdateBackground
 * then forwards each frame's delta time to that entry alone.
 */
using System.Collections.Generic;
using UnityEngine 	;
using System.Linq;

public class Background : MonoBehaviour
{
    // バトル背景を登録しておくリスト
    public List<BaseBackground> LIST_BACKGROUND;

    //----------------------------------------
    //

    private FieldId.ID mFieldId;                         // バトルフィールドは何番？
    private BaseBackground mActiveBackground; // 今は何の画面を切り替えているか

    //----------------------------------------
    //

    // バトルフィールドを切り替え
    public void ChangeField(FieldId.ID id)
    {
        // もし同じバトルフィールドだったら何もしない
        if(mActiveBackground != null && mFieldId == id)
        {
            // The early exit also requires an active background, so the first call always
            // initialises, even when the id equals the default field.
            return;
        }

        mFieldId = id;
        int arrayIndex = (int)id;
        // An id past the end of the list falls back to entry 0. With an empty list nothing
        // matches, so no background becomes active and UpdateBackground does nothing.
        if(arrayIndex >= LIST_BACKGROUND.Count)
        {
            arrayIndex = 0;
        }

        // 今回表示しないのは強制的に非表示にして終了
        mActiveBackground = null;
        for(int i = 0; i < LIST_BACKGROUND.Count; i++)
        {
            if (i == arrayIndex)
            {
                LIST_BACKGROUND[i].gameObject.SetActive(true);
                mActiveBackground = LIST_BACKGROUND[i];
            }
            else
            {
                LIST_BACKGROUND[i].gameObject.SetActive(false);
            }
        }

        // A negative id matches no entry, which hides every background and skips BgInit.
        if(mActiveBackground != null)
        {
            mActiveBackground.BgInit();
        }
    }

    public void UpdateBackground(float deltaTime)
    {
        if(mActiveBackground != null)
        {
            mActiveBackground.BgUpdate(deltaTime);
        }
    }

}
