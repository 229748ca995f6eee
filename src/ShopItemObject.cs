/*
 * Shop entry whose _itemIndex chooses the action. 1 plays a short jump and then a reward video, 2
 * restores purchases, 3 buys ad removal, and 4 to 7 buy coin packs through AdManager.
 */
using UnityEngine;
using DG.Tweening;

public class ShopItemObject : ButtonAssistant {

	public int _itemIndex;

	[SerializeField]
	private ShopController _shopController;

	private bool _isClick;
	
	protected override void OnClick ()
	{
		// Every item except restore records its position in ShopController as a start point.
		if(_itemIndex != 2)
		{
			_shopController.StartPosition = this.transform.position;
		}

		switch (_itemIndex) {
		case 1:
			// _isClick blocks repeat taps during the jump and is cleared only in the callback,
			// after the video is requested with reward index 1.
			if(!_isClick)
			{
				_isClick = true;
				Sequence seq = DOTween.Sequence();
				seq.Append(this.transform.DOJump(this.transform.position,0.1f,1,0.3f));
				seq.AppendCallback(()=>
				                   {
					SingletonMonoBehaviour<MainManager>.Instance.RewardVideoIndex = 1;
					SingletonMonoBehaviour<AdManager>.Instance.ShowVideoAd();
					_isClick = false;
				});
			}
			break;

		case 2:
			SingletonMonoBehaviour<AdManager>.Instance.RestorePurchases();
			break;

		case 3:
			SingletonMonoBehaviour<AdManager>.Instance.BuyNoAd();
			break;

		case 4:
			SingletonMonoBehaviour<AdManager>.Instance.BuyCoin900();
			break;
			
		case 5:
			SingletonMonoBehaviour<AdManager>.Instance.BuyCoin5000();
			break;

		case 6:
			SingletonMonoBehaviour<AdManager>.Instance.BuyCoin11000();
			break;

		case 7:
			SingletonMonoBehaviour<AdManager>.Instance.BuyCoin24000();
			break;

		default:
			break;
		}
	}


}
