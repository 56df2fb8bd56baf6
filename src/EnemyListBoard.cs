using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Arcade opponent list: one slot per round (1-based), the last being the boss. A slot shows its
/// opponent's icon once that round is entered.
/// </summary>
public class EnemyListBoard : MonoBehaviour
{
	private const float SLOT_INTERVAL = 16.0f;
	private const float BOSS_SCALE = 1.25f;
	private const float CURRENT_OPACITY = 1.0f;
	private const float OTHER_OPACITY = 0.4f;

	// Only the first slot exists in the scene; its sprite marks an unknown opponent, and the other
	// slots are cloned from it.
	public List<Image> LIST_SLOT;

	private bool mInitFlg = false;
	private Sprite mUnknownSprite = null;
	private int mTotalRound = 0;

	public void ResetEnemyListBoard(int totalRound)
	{
		Image og = LIST_SLOT[0];
		// Read once, before any round has put an icon on the first slot.
		if (!mInitFlg) {
			mInitFlg = true;
			mUnknownSprite = og.sprite;
		}
		mTotalRound = totalRound;

		for (int i = LIST_SLOT.Count; i < totalRound; ++i) {
			GameObject slotObj = GameObject.Instantiate(og.gameObject, Vector3.zero, Quaternion.identity);
			slotObj.transform.SetParent(og.transform.parent);
			MyGameobjectUtil.SetLocalPositionXY(slotObj, og.transform.localPosition.x + SLOT_INTERVAL * i, og.transform.localPosition.y);
			LIST_SLOT.Add(slotObj.GetComponent<Image>());
		}

		for (int i = 0; i < LIST_SLOT.Count; ++i) {
			Image slot = LIST_SLOT[i];
			slot.gameObject.SetActive(i < totalRound);
			slot.sprite = mUnknownSprite;
			MyImageUtil.SetOpacity(slot, OTHER_OPACITY);
			// The boss slot is drawn larger.
			float scale = (i == totalRound - 1) ? BOSS_SCALE : 1.0f;
			MyGameobjectUtil.SetLocalScale(slot.gameObject, scale, scale, 1.0f);
		}
	}

	public void EnterRound(int round, UnitId.ID enemy)
	{
		int index = round - 1;
		if (index < 0 || index >= mTotalRound) {
			return;
		}

		UnitParamData param = UnitParamMaster.GetParam(enemy);
		// mFaceIndex must be within the loaded sprite array.
		Sprite[] iconSpriteArray = Resources.LoadAll<Sprite>("Sprites/unit_icon");
		LIST_SLOT[index].sprite = iconSpriteArray[param.mFaceIndex];

		for (int i = 0; i < mTotalRound; ++i) {
			MyImageUtil.SetOpacity(LIST_SLOT[i], (i == index) ? CURRENT_OPACITY : OTHER_OPACITY);
		}
	}
}
