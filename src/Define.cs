/*
 * Holds game-wide constants in one static class: tile size, stage counts and move distances, hint
 * costs, tile face colours, save key strings (some are format strings taking a stage number), an
 * iPad check and an enum of keys.
 */
using System.Collections.Generic;
using UnityEngine;

/*==============================================================================
 * <br>システム	<br>
 * <br>クラス名	：Define
 * </br></br>
 *
 *============================================================================*/
public static class Define
{
    #region 定数
    // スコア単位
    public const string SCORE_UNIT = "";
    // タイルサイズ
    public const float TILE_SIZE = 0.96f;
    // 各エリアのステージ数
    public const int LEVEL_COUNT = 6;
    public const int ALL_LEVEL_COUNT = 6;
    // ブロックのステージ数
    public const int BLOCK_MAX_STAGE = 25;
    // レベルのステージ数
    public const int LEVEL_MAX_STAGE = 100;
    // ブロック移動定数
    public const float BLOCK_STAGE_MOVE_DISTANCE = 900f;
    // ブロック移動定数x,ｙ軸
    public const float STAGE_MOVE_DISTANCE = 750f;
    /// <summary>	レベル解放条件 </summary>
    public const int LEVEL_UNLOCK_CONDITION = Define.BLOCK_MAX_STAGE;
    /// <summary>	ヒントを追加するための値 </summary>
    public const int HINT_FLAG = 20;
    ///<summary>ヒント購入のコイン</summary>
    public const int HINT_COIN = 100;
    /// <summary>
    /// Each colour list holds a single entry, so index 0 is the only valid index.
    /// </summary>
    public static readonly List<Color> GAME_COLOR = new List<Color> { Color.white };
    public static readonly List<Color> TILE_COLOR_TOP = new List<Color> { new Color(75f / 255f, 75f / 255f, 75f / 255f, 1) };
    /// <summary>
    /// Front and right faces use white at 0.3 alpha, so they draw as translucent white for both
    /// normal and goal tiles.
    /// </summary>
    public static readonly List<Color> TILE_COLOR_FRONT = new List<Color> { new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.3f) };
    public static readonly List<Color> TILE_COLOR_RIGHT = new List<Color> { new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.3f) };
    public static readonly List<Color> TILE_COLOR_BOT = new List<Color> { new Color(32f / 255f, 32f / 255f, 32f / 255f, 1) };
    public static readonly List<Color> TILE_GOAL_COLOR_TOP = new List<Color> { new Color(237f / 255f, 102f / 255f, 101f / 255f, 1) };
    public static readonly List<Color> TILE_GOAL_COLOR_FRONT = new List<Color> { new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.3f) };
    public static readonly List<Color> TILE_GOAL_COLOR_RIGHT = new List<Color> { new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.3f) };
    public static readonly List<Color> TILE_GOAL_COLOR_BOT = new List<Color> { new Color(203f / 255f, 65f / 255f, 93f / 255f, 1) };
    #endregion 変数

    #region 定数
    public const string KEY_GROUP_STAGE = "key_group_stage";
    public const string KEY_SELECING_LEVEL = "key_selecting_level";
    public const string KEY_CLEAR_ALL = "key_clear_all";
    /// <summary>
    /// Keys ending in {0} are format strings: string.Format(KEY_CLEAR_STAGE, 3) yields
    /// "key_clear_stage_3", one key per stage.
    /// </summary>
    public const string KEY_UNLOCK_STAGE = "key_unlock_stage_{0}";
    public const string KEY_CLEAR_STAGE = "key_clear_stage_{0}";
    public const string KEY_HINT_STAGE = "key_hint_stage_{0}";
    public const string KEY_HINT_POINT = "key_hint_point";
    public const string KEY_FIRST_PLAY = "key_first_play";
    public const string KEY_NO_ADS = "key_no_ads";

    public const string KEY_UPDATE_101 = "key_update_101";

    //Retention用
    public const string KEY_INSTALL_DATE = "InstallDateKey";
    public const string KEY_RETENTION_COUNT = "RetentionCountKey";
    #endregion 定数

    /// <summary>
    /// Matches by substring, so any device model string containing "iPad" counts.
    /// </summary>
    public static bool IsIpad()
    {
        return UnityEngine.SystemInfo.deviceModel.Contains("iPad");
    }
    #region 列挙型

    public enum KEY_TYPE
    {
        tutorial_text_1,
        tutorial_text_2,
        tutorial_text_3,
        tutorial_text_4,
        tutorial_text_5,
        tutorial_text_6,
        ads,
        coin900,
        coin5000,
        coin11000,
        coin24000,
    }
    #endregion 列挙型
}
