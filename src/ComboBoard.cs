using UnityEngine;

/// <summary>
/// One fighter's combo counter. The count is that fighter's hits since it was last hit.
/// </summary>
public class ComboBoard : MonoBehaviour
{
	// A single hit is not a combo, so the board shows from the second hit on.
	private const int MIN_COMBO_NUM = 2;

	public BitmapFont BF_COMBO;

	// -1 never equals a real count, so the first call always redraws.
	private int mCacheComboNum = -1;

	public void SetComboValue(int comboNum)
	{
		if (mCacheComboNum == comboNum) {
			return;
		}
		mCacheComboNum = comboNum;

		bool showFlg = (comboNum >= MIN_COMBO_NUM);
		gameObject.SetActive(showFlg);
		if (showFlg) {
			BF_COMBO.UpdateString(comboNum + " COMBO");
		}
	}
}
