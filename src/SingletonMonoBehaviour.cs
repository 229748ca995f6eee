/*
 * Gives each subclass type T one shared scene instance: the first Instance read searches the
 * scene, caches the result and runs its one-time init, and Awake reports any further copy as
 * duplicated.
 */
using UnityEngine;
//継承クラス
public class SingletonMonoBehaviour<T>: MonoBehaviourWithInit where T: MonoBehaviourWithInit
{
	//インスタンス

	private static T _instance;

	 public static T Instance
	{	//getter
		get {
			if(SingletonMonoBehaviour<T>._instance == null)
			{
				//シーンから探し出す
				SingletonMonoBehaviour<T>._instance =
					(T)FindObjectOfType(typeof(T));

				if(SingletonMonoBehaviour<T>._instance == null)
				{
					Debug.LogError( typeof(T) + " is nothing" );
				}
				else{
					SingletonMonoBehaviour<T>._instance.InitIfNeeded();
				}
			}
			return SingletonMonoBehaviour<T>._instance;
		}
	}
	protected override sealed void Awake ()
	{	//チェック
		if(this == Instance)
			return;
		Debug.LogError( typeof(T) + " is duplicated" );
	}
}
