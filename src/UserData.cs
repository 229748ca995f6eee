/*
 * Keeps the player's saved values in PlayerPrefs under keys of its own. Each value is read once,
 * on first use, and then held in memory; Save writes what is held back and flushes PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UserData
{
    /// <summary>
    /// Raised by the Coin setter with the new value.
    /// </summary>
    public static event Action<int> OnCoinChange = delegate (int a) { };

    private const string KEY_HIGH_SCORE = "UserData_HighScore";
    private const string KEY_COIN = "UserData_Coin";
    private const string KEY_IS_VIBRATE = "UserData_IsVibrate";
    private const string KEY_PLAY_COUNT = "UserData_PlayCount";
    private const string KEY_HIGH_SCORE_DICT = "UserData_HighScoreDict";
    private const string KEY_TIME_OF_PUSHED_HOUSE_AD_BUTTON = "UserData_TimeOfPushedHouseAdButton";

    private static int? _highScore;
    public static int HighScore
    {
        get
        {
            if (_highScore == null)
            {
                _highScore = PlayerPrefs.GetInt(KEY_HIGH_SCORE, 0);
            }
            return _highScore.Value;
        }
        set { _highScore = value; }
    }

    private static int? _coin;
    public static int Coin
    {
        get
        {
            if (_coin == null)
            {
                _coin = PlayerPrefs.GetInt(KEY_COIN, 0);
            }
            return _coin.Value;
        }
        set
        {
            _coin = value;
            OnCoinChange(value);
        }
    }

    /// <summary>
    /// On until the player switches it off.
    /// </summary>
    private static bool? _isVibrate;
    public static bool IsVibrate
    {
        get
        {
            if (_isVibrate == null)
            {
                _isVibrate = PlayerPrefs.GetInt(KEY_IS_VIBRATE, 1) == 1;
            }
            return _isVibrate.Value;
        }
        set { _isVibrate = value; }
    }

    private static int? _playCount;
    public static int PlayCount
    {
        get
        {
            if (_playCount == null)
            {
                _playCount = PlayerPrefs.GetInt(KEY_PLAY_COUNT, 0);
            }
            return _playCount.Value;
        }
        set { _playCount = value; }
    }

    /// <summary>
    /// High score per stage, kept as one string of "stage:score" pairs joined by commas.
    /// </summary>
    private static Dictionary<string, int> _highScoreDict;
    public static Dictionary<string, int> HighScoreDict
    {
        get
        {
            if (_highScoreDict == null)
            {
                _highScoreDict = new Dictionary<string, int>();
                string saved = PlayerPrefs.GetString(KEY_HIGH_SCORE_DICT, string.Empty);
                foreach (string pair in saved.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = pair.Split(':');
                    int score;
                    if (parts.Length == 2 && int.TryParse(parts[1], out score))
                    {
                        _highScoreDict[parts[0]] = score;
                    }
                }
            }
            return _highScoreDict;
        }
    }

    /// <summary>
    /// Kept as DateTime.ToBinary text; never pressed reads as DateTime.MinValue, long ago.
    /// </summary>
    private static DateTime? _timeOfPushedHouseAdButton;
    public static DateTime TimeOfPushedHouseAdButton
    {
        get
        {
            if (_timeOfPushedHouseAdButton == null)
            {
                long binary;
                string saved = PlayerPrefs.GetString(KEY_TIME_OF_PUSHED_HOUSE_AD_BUTTON, string.Empty);
                _timeOfPushedHouseAdButton = long.TryParse(saved, out binary) ? DateTime.FromBinary(binary) : DateTime.MinValue;
            }
            return _timeOfPushedHouseAdButton.Value;
        }
        set { _timeOfPushedHouseAdButton = value; }
    }

    /// <summary>
    /// Writes every value read so far, then PlayerPrefs.Save.
    /// </summary>
    public static void Save()
    {
        if (_highScore != null)
        {
            PlayerPrefs.SetInt(KEY_HIGH_SCORE, _highScore.Value);
        }
        if (_coin != null)
        {
            PlayerPrefs.SetInt(KEY_COIN, _coin.Value);
        }
        if (_isVibrate != null)
        {
            PlayerPrefs.SetInt(KEY_IS_VIBRATE, _isVibrate.Value ? 1 : 0);
        }
        if (_playCount != null)
        {
            PlayerPrefs.SetInt(KEY_PLAY_COUNT, _playCount.Value);
        }
        if (_highScoreDict != null)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, int> pair in _highScoreDict)
            {
                pairs.Add(pair.Key + ":" + pair.Value);
            }
            PlayerPrefs.SetString(KEY_HIGH_SCORE_DICT, string.Join(",", pairs.ToArray()));
        }
        if (_timeOfPushedHouseAdButton != null)
        {
            PlayerPrefs.SetString(KEY_TIME_OF_PUSHED_HOUSE_AD_BUTTON, _timeOfPushedHouseAdButton.Value.ToBinary().ToString());
        }
        PlayerPrefs.Save();
    }
}
