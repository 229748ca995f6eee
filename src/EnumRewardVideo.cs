/*
 * What a rewarded video plays for, stored in MainManager.RewardVideoIndex and read back by
 * AdManager.FinishedPlayingMovieAd.
 */
public enum EnumRewardVideo
{
    RouletteContinue = 2,
}
