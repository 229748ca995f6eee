/*
 * Keeps the latest play result in a ScriptableObject asset that Entity loads once from Resources
 * and shares; the first access resets clear flag, record flag, score and stage number to their
 * defaults through Refresh.
 */
using UnityEngine;

public class CacheData : ScriptableObject
{
    public bool IsClear = false;
    public bool IsNewRecored = false;
    public float CurrentScore = 0;
    public int StageNo = 1;

    private static CacheData _entity;

    public void Refresh()
    {
        this.IsClear = false;
        this.IsNewRecored = false;
        this.CurrentScore = 0;
        this.StageNo = 1;
    }

    public static CacheData Entity {
        get {
            if (_entity == null)
            {
                _entity = Resources.Load<CacheData>("Data/CacheData");

                if (_entity == null)
                {
                    Debug.LogError("Data/CacheData not found");
                }

                _entity.Refresh();
            }
            return _entity;
        }
    }
}
