/*
 * Project-wide settings in a ScriptableObject asset that Entity loads once from Resources and
 * shares: the game type, the stage interval for the load scene, share texts per location, the
 * share tag and the store URL.
 */
using System.Collections.Generic;
using UnityEngine;

public enum GameType
{
    Mini,
    LevelSelect,
    ModeSelect,
}

public enum ShareLocation
{
    Result,
    Miss,
    Clear,
}

public class UnityProjectSetting : ScriptableObject
{
    public GameType GameType = GameType.Mini;
    public int LoadStageNo = 4;
    /// <summary>
    /// Share text formats; the Miss and Clear texts take the stage number as {0}.
    /// </summary>
    public Dictionary<ShareLocation, string> ShareFormatDict = new Dictionary<ShareLocation, string>();
    public string Tag = string.Empty;
    public string StoreURL = string.Empty;

    private static UnityProjectSetting _entity;

    public static UnityProjectSetting Entity {
        get {
            if (_entity == null)
            {
                _entity = Resources.Load<UnityProjectSetting>("Data/UnityProjectSetting");

                if (_entity == null)
                {
                    Debug.LogError("Data/UnityProjectSetting not found");
                }
            }
            return _entity;
        }
    }
}
