/*
 * Drives the shop panel. Start shows the video button only when a rewarded video can play, removes
 * the no-ads item if that purchase value is saved, and re-lays the grid after a short delay.
 * Update repeats that check whenever AdManager raises IsUpdateAdItem. AddCoinWithAnim splits an
 * amount into coins that burst from StartPosition and credit UserData.Coin as each one reaches the
 * coin counter.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ShopController : MonoBehaviour {
    [SerializeField]
    private GameObject _videoButton;
    [SerializeField]
    private GameObject _noAdItem;
    [SerializeField]
    private UISprite _baseCoin;
    [SerializeField]
    private CoinUI _coinUI;

    /// <summary>
    /// World position the coins burst from; set it before calling AddCoinWithAnim.
    /// </summary>
    [HideInInspector]
    public Vector3 StartPosition;

    // Start is called before the first frame update
    void Start() {
        if (AdManager.Instance.CanShowVideoAd()) {
            _videoButton.SetActive(true);
        } else {
            _videoButton.SetActive(false);
        }

        int isNoAd = PlayerPrefs.GetInt("key_no_ads", 0);
        if (isNoAd == 1) {
            Destroy(_noAdItem);
        }

        StartCoroutine(refreshGrid());
    }
    
    public void BackButtonClick() {
        SceneNavigator.Instance.UnloadScene("Select");
    }

    // Update is called once per frame
    void Update() {
        if (AdManager.Instance.IsUpdateAdItem) {
            // Clearing the flag first means each raise is handled once.
            AdManager.Instance.IsUpdateAdItem = false;
            int isNoAd = PlayerPrefs.GetInt("key_no_ads", 0);
            if (isNoAd == 1) {
                Destroy(_noAdItem);
            }

            StartCoroutine(refreshGrid());
        }
    }

    IEnumerator refreshGrid() {
        // The wait lets the grid lay out after the Destroy of the no-ads item, which only takes
        // effect at the end of the frame.
        yield return new WaitForSeconds(0.05f);
        GetComponent<UIGrid>().enabled = true;
        GetComponent<UIGrid>().Reposition();
    }

    void AddCoin(int value) {
        _coinUI.AddCoinAnimate();
        UserData.Coin += value;
    }

    public void AddCoinWithAnim(int coinValue) {
        int baseValue = 25;
        // Coin size grows with the amount: 300 becomes 3 coins of 100, and 2000 becomes 4 coins of
        // 500.
        if (coinValue <= 50) {
            baseValue = 10;
        } else if (coinValue <= 1000) {
            baseValue = 100;
        } else if (coinValue <= 5000) {
            baseValue = 500;
        } else {
            baseValue = 1000;
        }

        int coinCount = coinValue / baseValue;
        for (int i = 0; i < coinCount; i++) {
            UISprite coin = Instantiate(_baseCoin, this.transform);
            coin.transform.position = StartPosition;
            coin.gameObject.SetActive(true);
            coin.transform.SetLocalScale(0, 0, 0);

            Sequence seq = DOTween.Sequence();

            seq.AppendInterval(i * UnityEngine.Random.Range(0.25f, 0.4f) / coinCount);
            seq.AppendCallback(() => {
                // The scatter is in world units: up to 0.1 to either side and 0.1 to 0.2 above
                // StartPosition.
                coin.transform.DOMove(new Vector3(UnityEngine.Random.Range(StartPosition.x - 0.1f, StartPosition.x + 0.1f), UnityEngine.Random.Range(StartPosition.y + 0.1f, StartPosition.y + 0.2f), 0), 0.55f).SetEase(Ease.InOutBack);
            });
            seq.Append(coin.transform.DOScale(1, 0.6f));
            seq.AppendInterval(0.05f);
            seq.Append(coin.transform.DOMove(_coinUI.transform.position, UnityEngine.Random.Range(0.2f, 0.4f)).SetEase(Ease.InCubic));
            seq.AppendCallback(() => {
                AddCoin(baseValue);
                Destroy(coin.gameObject);
            });
        }
    }

}
