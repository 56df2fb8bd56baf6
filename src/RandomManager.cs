using UnityEngine;

/// <summary>
/// ランダムマネージャクラス
/// </summary>
public class RandomManager {
	private static RandomManager	mInstance;		// インスタンス
	bool	mSeedResetFlg;	// SEED再設定フラグ

	/// <summary>
	/// 設定
	/// </summary>
	private RandomManager() {
		mSeedResetFlg	= true;
	}

	/// <summary>
	/// インスタンスの取得
	/// </summary>
	public static RandomManager Instance{
		get{
			if (mInstance == null){
				mInstance = new RandomManager();
			}
			return mInstance;
		}
	}

	/// <summary>
	/// 乱数を取得：現在時刻ベースのSEEDでランダムに値を生成
	/// </summary>
	/// <returns>0～1の範囲のランダムな数値(float)</returns>
	public float GetRand() {
		CheckSeed();

		return Random.value;
	}

	/// <summary>
	/// 乱数を取得：現在時刻ベースのSEEDでランダムな範囲内の整数を生成
	///　　注意：引数の値は小さい順に指定しないとおかしな値になる
	/// </summary>
	/// <param name="min">範囲の最小値</param>
	/// <param name="max">範囲の最大値（intの場合は最大値になる値-1の値になる）</param>
	/// <returns>最小値から最大値の範囲内の整数値</returns>
	public int GetIntRand( int min, int max ) {
		CheckSeed();

		return Random.Range( min, max );
	}

	/// <summary>
	/// 乱数を取得：現在時刻ベースのSEEDでランダムな範囲内の浮動小数点数を生成
	///　　注意：引数の値は小さい順に指定しないとおかしな値になる
	/// </summary>
	/// <param name="min">範囲の最小値</param>
	/// <param name="max">範囲の最大値</param>
	/// <returns>最小値から最大値の範囲の浮動小数点数</returns>
	public float GetFloatRand( float min, float max ) {
		CheckSeed();

		return Random.Range( min, max );
	}

	/// <summary>
	/// 乱数を取得：指定したSEEDでランダムに値を生成
	/// </summary>
	/// <param name="seed">SEED値</param>
	/// <returns>0～1の範囲のランダムな数値(float)</returns>
	public float GetRandBySeed( int seed ) {
		// Reseeding with a fixed seed also changes the values later unseeded calls would get, so
		// the flag is set to have the next unseeded call reseed from the clock.
		Random.InitState( seed );
		mSeedResetFlg	= true;

		return Random.value;
	}

	/// <summary>
	/// 乱数を取得：指定したSEEDでランダムな範囲内の整数を生成
	///　　注意：引数の値は小さい順に指定しないとおかしな値になる
	/// </summary>
	/// <param name="min">範囲の最小値</param>
	/// <param name="max">範囲の最大値（intの場合は最大値になる値-1の値になる）</param>
	/// <param name="seed">SEED値</param>
	/// <returns>最小値から最大値の範囲内の整数値</returns>
	public int GetIntRandBySeed( int min, int max, int seed ) {
		Random.InitState( seed );
		mSeedResetFlg	= true;

		return Random.Range( min, max );
	}

	/// <summary>
	/// 乱数を取得：指定したSEEDでランダムな範囲内の浮動小数点数を生成
	///　　注意：引数の値は小さい順に指定しないとおかしな値になる
	/// </summary>
	/// <param name="min">範囲の最小値</param>
	/// <param name="max">範囲の最大値</param>
	/// <param name="seed">SEED値</param>
	/// <returns>最小値から最大値の範囲の浮動小数点数</returns>
	public float GetFloatRandBySeed( float min, float max, int seed ) {
		Random.InitState( seed );
		mSeedResetFlg	= true;

		return Random.Range( min, max );
	}

	/// <summary>
	/// SEEDチェック
	/// </summary>
	private void CheckSeed() {
		if( mSeedResetFlg ) {
			// Seconds since the start of the year, e.g. day 2 at 01:00:05 gives 2*86400 + 3605 =
			// 176405; calls within the same second get the same seed.
			int		seed	= System.DateTime.Now.DayOfYear * 86400 + System.DateTime.Now.Hour * 3600 + System.DateTime.Now.Minute * 60 + System.DateTime.Now.Second;
			Random.InitState( seed );
			mSeedResetFlg	= false;
		}
	}

};
