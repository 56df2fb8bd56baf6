using UnityEngine;

/// <summary>
/// Both fighters' life bars. Each bar is an object whose localScale.x runs from 0 (empty) to 1
/// (full), so its pivot should sit at the end the bar shrinks toward.
/// </summary>
public class LifeBar : MonoBehaviour
{
	// Full bars per second. The READY fill also takes 1 s, so the bar keeps pace with it.
	private const float BAR_SPEED = 1.0f;

	public GameObject BAR_1P;
	public GameObject BAR_2P;

	// Index 0 is 1P, 1 is 2P.
	private float[] mDestRatio = new float[2];
	private float[] mBarRatio = new float[2];

	public void SetLifeValue(bool is1p, int life, int maxLife, bool instantFlg)
	{
		int index = is1p ? 0 : 1;
		float ratio = (maxLife > 0) ? (float)life / maxLife : 0.0f;
		if (ratio < 0.0f) {
			ratio = 0.0f;
		} else if (ratio > 1.0f) {
			ratio = 1.0f;
		}
		mDestRatio[index] = ratio;

		// In the entry and victory poses life is set directly, so the bar jumps to it.
		if (instantFlg) {
			mBarRatio[index] = ratio;
			ApplyBar(index);
		}
	}

	public void UpdateLifeBar(float deltaTime)
	{
		float step = BAR_SPEED * deltaTime;
		for (int i = 0; i < 2; i++) {
			if (mBarRatio[i] < mDestRatio[i]) {
				mBarRatio[i] += step;
				if (mBarRatio[i] > mDestRatio[i]) {
					mBarRatio[i] = mDestRatio[i];
				}
			} else if (mBarRatio[i] > mDestRatio[i]) {
				mBarRatio[i] -= step;
				if (mBarRatio[i] < mDestRatio[i]) {
					mBarRatio[i] = mDestRatio[i];
				}
			}
			ApplyBar(i);
		}
	}

	private void ApplyBar(int index)
	{
		MyGameobjectUtil.SetLocalScaleX((index == 0) ? BAR_1P : BAR_2P, mBarRatio[index]);
	}
}
