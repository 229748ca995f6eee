/*
 * Keeps a coin label in step with UserData.Coin and can pulse the coin icon. It draws the value
 * once on enable, then follows OnCoinChange until it is disabled.
 */
using UnityEngine;
using DG.Tweening;

public class CoinUI : MonoBehaviour {
		
	[SerializeField]
	private UISprite _coinIcon;

	[SerializeField]
	private UILabel _label;

    [SerializeField]
    private bool _isHint;

    private Sequence _seq;

	void Start () {
	
	}

	void OnEnable()
	{
		CoinChange (UserData.Coin);

		// Subscribing here and unsubscribing in OnDisable stops a disabled or destroyed UI from
		// getting updates.
		UserData.OnCoinChange += CoinChange;
	}

	void OnDisable()
	{
		UserData.OnCoinChange -= CoinChange;
	}

	void CoinChange( int coin)
	{
		_label.text = coin.ToString ();

        if (_isHint)
        {
            // On a hint counter the amount turns red when it is below MainManager's hint cost, and
            // dark grey otherwise.
            if (coin < SingletonMonoBehaviour<MainManager>.Instance.HintCoin)
            {
                _label.color = new Color(237.0f/255.0f, 102.0f/255.0f, 101.0f/255.0f, 1);
            }
            else
            {
                _label.color = new Color(75.0f / 255.0f, 75.0f / 255.0f, 75.0f / 255.0f, 1);
            }
        }
	}

	public void AddCoinAnimate()
	{
		// A running pulse is killed first, so repeated calls restart from scale 1 instead of
		// stacking tweens.
		if (_seq != null) {
			_seq.Kill ();
			_seq = null;
		}
		
		_coinIcon.transform.DOScale (1f, 0);
		Sequence seq = DOTween.Sequence ();
			seq.Append (_coinIcon.transform.DOScale (1.1f, 0.3f));
			seq.Append (_coinIcon.transform.DOScale (1f, 0.3f));

		_seq = seq;
	}

}
