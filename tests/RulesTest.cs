/*
 * Checks the scoring, ranking, unlock and boss-round rules directly on the save-data objects from
 * Global.Instance, with no scene loaded.
 */
using Xunit;

/// <summary>The save-data rules the arcade, endless and ranking jobs rest on.</summary>
public class RulesTest : GameTest
{
	[Fact]
	public void ArcadeScoreIsTheWeightedSumOfItsDetailsNeverBelowZeroAndEndlessCountsClearedRounds()
	{
		PlaySaveData play = Global.Instance.GetPlaySD();
		play.InitPlaySaveData(GameModeId.ID.ARCADE);
		play.UpdateScoreDetailValue(ScoreDetailId.ID.MAX_COMBO, 4);
		play.AddScoreDetailValue(ScoreDetailId.ID.LIFE_BONUS, 30);
		play.AddScoreDetailValue(ScoreDetailId.ID.TIME_BONUS, 50);
		play.AddScoreDetailValue(ScoreDetailId.ID.COIN, 10);
		play.AddScoreDetailValue(ScoreDetailId.ID.CONTINUE, 2);
		// The weights are: combo 5 each, life and time bonus 1, coin 2, and each continue minus
		// 20. Here that gives 20 + 30 + 50 + 20 - 40 = 80.
		Assert.Equal(4 * 5 + 30 + 50 + 10 * 2 - 2 * 20, play.CalcTotalScore());

		// The continue count is capped at 999. Its penalty of 999 × 20 outweighs every bonus, so
		// the total is held at 0.
		play.AddScoreDetailValue(ScoreDetailId.ID.CONTINUE, 5000);
		Assert.Equal(999, play.GetScoreDetailValue(ScoreDetailId.ID.CONTINUE));
		Assert.Equal(0, play.CalcTotalScore());

		play.InitPlaySaveData(GameModeId.ID.ENDLESS);
		play.mRoundNum = 6;
		// Endless counts cleared rounds, one less than the current round of 6.
		Assert.Equal(5, play.CalcTotalScore());
	}

	[Fact]
	public void TheRankingKeepsNineScoresHighestFirstAndRefusesZero()
	{
		RankingSaveData ranking = Global.Instance.GetRankingSD();
		Assert.Equal(-1, ranking.InsertArcadeScore(UnitId.ID.KNIGHT, 0));
		// Ten scores go into nine slots, so 100 is pushed out and 1000 down to 200 remain.
		for (int score = 100; score <= 1000; score += 100) {
			ranking.InsertArcadeScore(UnitId.ID.KNIGHT, score);
		}
		Assert.Equal(1000, ranking.GetArcadeScore(0));
		Assert.Equal(200, ranking.GetArcadeScore(8));
		Assert.Equal(-1, ranking.InsertArcadeScore(UnitId.ID.MONK, 150));
		// 850 takes index 2 behind 1000 and 900, and 200 drops off the bottom.
		Assert.Equal(2, ranking.InsertArcadeScore(UnitId.ID.MONK, 850));
		Assert.Equal(UnitId.ID.MONK, ranking.GetArcadeUnitId(2));
		Assert.Equal(800, ranking.GetArcadeScore(3));
		Assert.Equal(300, ranking.GetArcadeScore(8));
	}

	[Fact]
	public void AFighterUnlocksOnceItsKeyFighterHasAnArcadeBestAndTheBossComesAfterTheLastTableRound()
	{
		RankingSaveData ranking = Global.Instance.GetRankingSD();
		Assert.True(ranking.CheckUnlock(UnitId.ID.KNIGHT));
		Assert.False(ranking.CheckUnlock(UnitId.ID.GUNMAN));
		// An arcade best of just 1 for WARRIOR is enough to unlock GUNMAN.
		ranking.UpdateArcadeBestScore(UnitId.ID.WARRIOR, 1);
		Assert.True(ranking.CheckUnlock(UnitId.ID.GUNMAN));

		int last = EncountMaster.GetTotalRoundNum();
		Assert.False(EncountMaster.IsBossRound(last - 1));
		Assert.True(EncountMaster.IsBossRound(last));
	}
}
