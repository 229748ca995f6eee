/*
 * Wraps Unity scene loading behind a fade. MoveSceneFade records the target and current scene
 * names, sets the fading flag and starts the fade-out. FadeOutEnd must be called when that
 * fade-out finishes: it raises OnFinishedFadeOut, loads the target in Single mode, unloads unused
 * assets, clears the flag and fades back in. AddScene, ReplaceScene and UnloadScene load or unload
 * scenes directly, with no fade. Every loaded scene raises OnLoadedScene with its build index.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>　ネイティブのIFに依存せずに、シーンの遷移や、シーンを移動する前に行いたい処理を制御する。　</summary>
public class SceneNavigator : SingletonMonoBehaviour<SceneNavigator>
{
	/// <summary>　The scenes by name; each value is the scene's build index.　</summary>
	public static class SceneEntity
	{
		public enum SceneName
		{
			Select = 0,
			Game = 1,
			Result = 2,
			SelectStage = 3,
		}
	}

	/// <summary>　Fadeの始まり⇒終わりに実行する処理　</summary>
	public event Action OnFinishedFadeOut = delegate () { };
	/// <summary>　Sceneのロード終了時⇒終わりに実行する処理　</summary>
	public event Action<int> OnLoadedScene = delegate (int a) { };

	/// <summary>
	/// Guards MoveSceneFade against a second call, and FadeOutEnd against a call when no fade is
	/// running.
	/// </summary>
	bool _isFading = false;
	/// <summary>　フェード中かどうか　</summary>
	public bool IsFading { get { return _isFading; } }
	int _titleCount = 0;
	/// <summary>　タイトル画面に戻って来た回数　</summary>
	public int TitleCount { get { return _titleCount; } }

	string _afterSceneName = string.Empty;
	string _beforeSceneName = string.Empty;
	/// <summary>　遷移前のシーン名　</summary>
	public string BeforeSceneName { get { return _beforeSceneName; } }

    public string CurrentSceneName { get { return SceneManager.GetActiveScene().name; } }
	public int CurrentSceneNo { get { return SceneManager.GetActiveScene().buildIndex; } }

    /// <summary>　次のシーンを追加で読み込む　</summary>
    public void AddScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
    }

    public void ReplaceScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
    }

    public void UnloadScene(string sceneName)
    {
        SceneManager.UnloadSceneAsync(sceneName);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode sceneMode)
    {
        OnLoadedScene.Invoke(scene.buildIndex);
        // Counts each load of build index 0, additive loads included.
        if (scene.buildIndex == (int)SceneEntity.SceneName.Select) _titleCount++;
    }

    /// <summary>
    /// True only in LevelSelect, in the Result scene after a clear, for stages past 1 where StageNo
    /// - 1 divides evenly by LoadStageNo - 1. For example, with LoadStageNo 4, stages 4, 7 and 10
    /// qualify.
    /// </summary>
    private bool needToMoveLoadScene()
    {
        // LevelSelectから遷移した場合で、ステージ1のクリア時、ステージx(x is 2 ~ n)での3の倍数+1のクリア時のみ呼ぶ
        if (UnityProjectSetting.Entity.GameType != GameType.LevelSelect) return false;
        int nStageNo = CacheData.Entity.StageNo;
        if (nStageNo == 1 || ((nStageNo - 1) % (UnityProjectSetting.Entity.LoadStageNo - 1)) != 0)
        {
            return false;
        }

        if (CurrentSceneName.AnyEqual("Result") == false)
        {
            return false;
        }
        if (CurrentSceneName == "Result" && CacheData.Entity.IsClear == false)
        {
            return false;
        }
        return true;
    }

    /// <summary>　シーンフェード付きの切り替え　</summary>
    public void MoveSceneFade(string setSceneName)
    {
        // フェードが再生中なら何もしない
        if (_isFading)
        {
            return;
        }
        _isFading = true;

        _afterSceneName = setSceneName;
        // Captured before loading, so BeforeSceneName names the scene being left.
        _beforeSceneName = CurrentSceneName;

        _fadeTransition.FadeOut();
    }

    FadeTransition _fadeTransition;

    protected override void Init()
    {
        base.Init();

        _fadeTransition = this.gameObject.AddComponent<FadeTransition>();

        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    /// <summary>　FadeOutの終了データ　</summary>
    public void FadeOutEnd()
    {

        if (!_isFading) { return; }

        // The time scale is reset to 1 before the fade-out handlers and the load run.
        Time.timeScale = 1;

        OnFinishedFadeOut();

        // A Single-mode load by name replaces every open scene, including scenes added additively.
        SceneManager.LoadScene(_afterSceneName);

        // Unused assets are unloaded and a garbage collection is forced right after the load is
        // requested.
        Resources.UnloadUnusedAssets();
        GC.Collect();

        // The flag clears before FadeIn starts, so a new MoveSceneFade is accepted while the
        // fade-in is still playing.
        _isFading = false;

        _fadeTransition.FadeIn();
    }
}
