/*
 * Shows the daily login bonus popup when MainManager reports a bonus day from 1 to 7: the day is
 * cleared, one hint coin is added in PlayerPrefs, seven day icons are built on two rows (days 1 to
 * 3 and 4 to 7), and the popup is shown.
 */
using UnityEngine;

public class LoginController : MonoBehaviour 
{
	public GameObject _loginEffect;

	public LoginObject _loginObjPrefab;
	public GameObject _popBack;
	public GameObject _popFrame;

	public Transform _firstRowParent;
	public Transform _secondRowParent;

	// Use this for initialization
	void Start() 
	{
		int loginBonusDay = SingletonMonoBehaviour<MainManager>.Instance.LoginBonusDay;

		if (loginBonusDay > 0 && loginBonusDay < 8)
		{
			// Clearing the day first means a later Start sees 0 and grants nothing again.
			SingletonMonoBehaviour<MainManager>.Instance.LoginBonusDay = 0;
			int hintCoin = PlayerPrefs.GetInt("key_hint_point", 0);
			hintCoin++;
			PlayerPrefs.SetInt("key_hint_point", hintCoin);
			SingletonMonoBehaviour<MainManager>.Instance.IsUpdateHintPoint = true;

			for (int i = 1; i <= 3; ++i)
			{
				var dayIcon = Instantiate(_loginObjPrefab, _firstRowParent);
				dayIcon.DayIndex = i;
				dayIcon.UpdateDaySprite(loginBonusDay);
			}

			for (int i = 4; i <= 7; ++i)
			{
				var dayIcon = Instantiate(_loginObjPrefab, _secondRowParent);
				dayIcon.DayIndex = i;
				dayIcon.UpdateDaySprite(loginBonusDay);
			}

			ShowLoginPopup(true);
		}
	} // Start

	public void ShowLoginPopup(bool isShow)
	{
		_popBack.SetActive(isShow);
		_popFrame.SetActive(isShow);
		_loginEffect.SetActive(isShow);
	} // ShowLoginPopup
} // Class definition
