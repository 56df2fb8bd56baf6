/*
 * Singleton, created on first access, that carries data across scenes and owns the three stored
 * records: play, ranking and system. The constructor loads each record from its main file, falls
 * back to its backup file, and otherwise creates fresh defaults; it then passes the stored volumes
 * to AudioManager. Each Save method moves the current file into the backup slot before it writes,
 * so an earlier copy stays available if the new file cannot be read back. Callers change the
 * objects returned by the getters and must call the matching Save method to store them.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// シーンを跨いで保存するデータ
/// </summary>
public class Global
{
	/// <summary>
	/// インスタンスの取得
	/// </summary>
	public static Global Instance
	{
		get
		{
			// The first access runs the constructor, so all disk loading and volume setup happen
			// at that moment.
			if (mInstance == null)
			{
				mInstance = new Global();
			}
			return mInstance;
		}
	}

	//----------------------------------------
	// デバッグフラグ
	//----------------------------------------
	public bool IsDebug() { return mDebugFlg; }
	public void SetDebugFlg(bool flg) { mDebugFlg = flg; }
	private bool mDebugFlg;
	private const bool DEBUG_PRINT_FLG = false;

	//----------------------------------------
	// 言語判定(英語ならtrue)
	//----------------------------------------
	public bool IsEnglish() { return mEnglishFlg || GameConst.FORCE_ENGLISH; }
	/// <summary>
	/// Setting false has no effect on IsEnglish while GameConst.FORCE_ENGLISH is true.
	/// </summary>
	public void SetEnglishFlg(bool flg) { mEnglishFlg = flg; }
	private bool mEnglishFlg;

	//----------------------------------------
	// 色の取得
	//----------------------------------------
	public Color GetBackgroundColor() { return mBackgroundColor; }
	public Color GetFontColor() { return mFontColor; }
	private Color mBackgroundColor;
	private Color mFontColor;

	//----------------------------------------
	// 共有データの取得
	//----------------------------------------
	public ShareData GetShareData() { return mShareData; }
	private ShareData mShareData;

	//----------------------------------------
	// プレイ時データを扱う
	//----------------------------------------
	private static readonly string PLAY_SAVE_PATH = Application.persistentDataPath + "/sfpsd.bytes";
	/// <summary>
	/// SavePlaySD moves the main play file here before each write, and the constructor reads this
	/// path when the main file gives nothing.
	/// </summary>
	private static readonly string PLAY_SAVE_BK_PATH = Application.persistentDataPath + "/sfpsd_bk.bytes";
	public void DeleteAllSaveData()
	{
		// Resets all three records in memory and then writes each one. The writes move every
		// existing file into its backup, so the backups then hold the contents from before the
		// reset.
		mPlaySaveData.InitPlaySaveData(GameModeId.ID.TUTORIAL);
		mRankingSaveData.InitRankingSaveData();
		mSystemSaveData.InitSystemSaveData();
		SavePlaySD();
		SaveRankingSD();
		SaveSystemSD();
	}
	public PlaySaveData GetPlaySD() { return mPlaySaveData; }
	public void SavePlaySD()
	{
		try
		{
			// The old backup is deleted first because File.Move throws when the destination
			// already exists; the current file then becomes the new backup.
			if (File.Exists(PLAY_SAVE_PATH))
			{
				if (File.Exists(PLAY_SAVE_BK_PATH))
				{
					File.Delete(PLAY_SAVE_BK_PATH);
				}
				File.Move(PLAY_SAVE_PATH, PLAY_SAVE_BK_PATH);
			}			
			// Any exception from the move or the write is only logged, and the caller receives no
			// result.
			SaveSaveData(PLAY_SAVE_PATH, mPlaySaveData);
		}
		catch (System.Exception e)
		{
			Debug.Log(e.ToString());
		}
	}
	private PlaySaveData mPlaySaveData;

	//----------------------------------------
	// 記録を扱う
	//----------------------------------------
	private static readonly string RANKING_SAVE_PATH = Application.persistentDataPath + "/sfrsd.bytes";
	private static readonly string RANKING_SAVE_BK_PATH = Application.persistentDataPath + "/sfrsd_bk.bytes";
	public RankingSaveData GetRankingSD() { return mRankingSaveData; }
	public void SaveRankingSD()
	{
		try
		{
			// Uses the same move-then-write sequence as the play record.
			if (File.Exists(RANKING_SAVE_PATH))
			{
				if (File.Exists(RANKING_SAVE_BK_PATH))
				{
					File.Delete(RANKING_SAVE_BK_PATH);
				}
				File.Move(RANKING_SAVE_PATH, RANKING_SAVE_BK_PATH);
			}
			SaveSaveData(RANKING_SAVE_PATH, mRankingSaveData);
		}
		catch (System.Exception e)
		{
			Debug.Log(e.ToString());
		}
	}
	private RankingSaveData mRankingSaveData;

	//----------------------------------------
	// システム関連を扱う
	//----------------------------------------
	private static readonly string SYSTEM_SAVE_PATH = Application.persistentDataPath + "/sfssd.bytes";
	private static readonly string SYSTEM_SAVE_BK_PATH = Application.persistentDataPath + "/sfssd_bk.bytes";
	public SystemSaveData GetSystemSD() { return mSystemSaveData; }
	public void SaveSystemSD()
	{
		try
		{
			// Uses the same move-then-write sequence as the play record.
			if (File.Exists(SYSTEM_SAVE_PATH))
			{
				if (File.Exists(SYSTEM_SAVE_BK_PATH))
				{
					File.Delete(SYSTEM_SAVE_BK_PATH);
				}
				File.Move(SYSTEM_SAVE_PATH, SYSTEM_SAVE_BK_PATH);
			}
			SaveSaveData(SYSTEM_SAVE_PATH, mSystemSaveData);
		}
		catch (System.Exception e)
		{
			Debug.Log(e.ToString());
		}
	}
	private SystemSaveData mSystemSaveData;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Global()
	{

		//----------------------------------------
		// デバッグフラグによる初期化
		//----------------------------------------
		{
			// DEBUG_PRINT_FLG is a constant false, so the debug preset at the end of this
			// constructor runs only if that constant is edited; SetDebugFlg is called too late to
			// trigger it.
			mDebugFlg = DEBUG_PRINT_FLG;
		}

		//----------------------------------------
		// 言語
		//----------------------------------------
		{
			// 日本語か他の言語かでフラグを立てる
			// ※日本語ではない場合は全て英語で表示する
			mEnglishFlg = (Application.systemLanguage == SystemLanguage.Japanese) ? false : true;
		}

		//----------------------------------------
		// フィールド初期化
		//----------------------------------------
		{
			// The colors come from GameConst defaults and this class has no setters for them, so
			// they stay fixed after construction.
			mBackgroundColor = MyColorUtil.CreateColor(GameConst.DEFAULT_BACKGROUND_COLOR_VALUE);
			mFontColor = MyColorUtil.CreateColor(GameConst.DEFAULT_FONT_COLOR_VALUE);

			mShareData = new ShareData();

			// A null result covers both a missing file and any read or deserialize error, so
			// either case falls through to the backup file.
			object data = LoadSaveData(PLAY_SAVE_PATH);
			if (data != null)
			{
				mPlaySaveData = data as PlaySaveData;
			}
			else
			{
				data = LoadSaveData(PLAY_SAVE_BK_PATH);
				if ( data != null )
				{
					mPlaySaveData = data as PlaySaveData;
				}
				else
				{
					// A new record, set up for the tutorial mode, is created only when neither
					// file gives data.
					mPlaySaveData = new PlaySaveData();
					mPlaySaveData.InitPlaySaveData(GameModeId.ID.TUTORIAL);
				}
			}

			// The ranking and system records follow the same order: main file, then backup file,
			// then defaults.
			data = LoadSaveData(RANKING_SAVE_PATH);
			if (data != null)
			{
				mRankingSaveData = data as RankingSaveData;
			}
			else
			{
				data = LoadSaveData(RANKING_SAVE_BK_PATH);
				if ( data != null )
				{
					mRankingSaveData = data as RankingSaveData;
				}
				else
				{
					mRankingSaveData = new RankingSaveData();
					mRankingSaveData.InitRankingSaveData();
				}
			}

			data = LoadSaveData(SYSTEM_SAVE_PATH);
			if (data != null)
			{
				mSystemSaveData = data as SystemSaveData;
			}
			else
			{
				data = LoadSaveData(SYSTEM_SAVE_BK_PATH);
				if ( data != null )
				{
					mSystemSaveData = data as SystemSaveData;
				}
				else
				{
					mSystemSaveData = new SystemSaveData();
					mSystemSaveData.InitSystemSaveData();
				}
			}

			// 音量
			AudioManager.Instance.SetBgmVolume((mSystemSaveData.mVolumeBgm - 1) * 0.1f);
			// Stored volume levels map in a straight line, (level - 1) × 0.1, so level 1 gives 0.0
			// and level 6 gives 0.5; this applies to both BGM and SE.
			AudioManager.Instance.SetSeVolume((mSystemSaveData.mVolumeSe - 1) * 0.1f);
		}

		//----------------------------------------
		// デバッグ用最初のゲームモード設定
		//----------------------------------------
		if (mDebugFlg)
		{
			// The debug preset is a VS match of KNIGHT against a CPU-controlled GUNMAN, with the
			// play record reset to that mode.
			mShareData.mGameMode = GameModeId.ID.VS;
			mShareData.mUnitId1P = UnitId.ID.KNIGHT;
			mShareData.mUnitId2P = UnitId.ID.GUNMAN;
			mShareData.mUnit2CpuFlg = true;
			mPlaySaveData.InitPlaySaveData(mShareData.mGameMode);
		}
	}

	/// <summary>
	/// ロード処理の共通化
	/// </summary>
	private object LoadSaveData(string filePath)
	{
		//----------------------------------------
		// ロード実行
		//----------------------------------------
		try
		{
			// A missing file returns null without logging; any other failure is logged and also
			// returns null.
			if (!File.Exists(filePath))
			{
				return null;
			}

			using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				return formatter.Deserialize(fileStream);
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(e.ToString());
			return null;
		}
	}

	/// <summary>
	/// セーブ処理の共通化
	/// </summary>
	private bool SaveSaveData(string filePath, System.Object data)
	{
		//----------------------------------------
		// セーブ実行
		//----------------------------------------
		try
		{
			// ファイル作成（既存の場合は上書き）
			using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(fileStream, data);
			}
			// true means the data was serialized and the stream closed without an exception.
			return true;
		}
		catch (System.Exception e)
		{
			Debug.Log(e.ToString());
			return false;
		}
	}

	/// <summary>
	/// インスタンス
	/// </summary>
	private static Global mInstance;
}
