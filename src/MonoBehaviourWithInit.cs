/*==============================================================================
 * <br>システム	：Tofu
 * <br>クラス名	：MonoBehaviourWithInit
 * </br>初期化処理を一度だけ行うMonoBehaviour</br>
 *
 *============================================================================*/
using UnityEngine;

/// <summary>
/// Runs Init at most once per instance through InitIfNeeded, so the singleton accessor can trigger
/// initialisation early without repeating it.
/// </summary>
public class MonoBehaviourWithInit : MonoBehaviour {
    #region 変数

    /// <summary>初期化が行われているか</summary>
    private bool _isInitialized;
    #endregion 変数

    #region メソッド
    /// <summary>
    /// 初期化済みの場合は処理を終了する。
    /// </summary>
    public void InitIfNeeded()
    {
        if (_isInitialized)
        {
            return;
        }
        Init();
        _isInitialized = true;

    }

    protected virtual void Init()
    {
    }
    #endregion

    #region MonoBehaviourメソッド
    protected virtual void Awake()
    {
    }
    #endregion
}
