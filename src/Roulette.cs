/*
 * Runs a coin roulette. OnClickedSpin draws a weighted prize and its stop angle; FixedUpdate
 * speeds the spinner up to about 1200 degrees per second, then brakes it at a constant rate so it
 * settles on that angle; ShowRewards flies coins to the coin counter and credits UserData.Coin.
 * After the payout a continue button appears, with No Thanks one second later. Continuing, or
 * opening the roulette, plays a rewarded video whose result returns through
 * FinishedPlayingMovieAd.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Roulette : MonoBehaviour {

    [SerializeField]
    private UISprite _spiner;
    [SerializeField]
    private UISprite _needle;
    [SerializeField]
    private UISprite _baseCoin;
    [SerializeField]
    private CoinUI _coinUI;
    [SerializeField]
    private GameObject _buttonSpin;
    [SerializeField]
    private GameObject _buttonContinueSpin;
    [SerializeField]
    private GameObject _buttonNoThanks;
    [SerializeField]
    private GameObject _buttonRoulette;
    [SerializeField]
    private UISprite _iconCoinTotal;
    [SerializeField]
    private UILabel _labelCoinTotal;
    [SerializeField]
    private GameObject _totalCoinBonus;
    [SerializeField]
    private GameObject _main;

    /// <summary>
    /// Gates FixedUpdate; the spin only advances while this is true, and it turns false once the
    /// speed drops below zero.
    /// </summary>
    private bool _isStarting = false;
    private float _currentSpeed;
    private float _increasingSpeed;
    private float _maxSpeed;
    /// <summary>
    /// Stop angle from GetFitRotation; braking aims for it after three extra full turns.
    /// </summary>
    private float _destinateRotation;

    private Sequence _seq;
    /// <summary>
    /// Once braking starts, this stops the acceleration ramp, so the negative step chosen at that
    /// moment keeps applying every tick.
    /// </summary>
    private bool _isSlowDown = false;
    private List<UISprite> _coins = null;

    /// <summary>
    /// Prize drawn in OnClickedSpin; it sets the stop angle, the coin count and the +value label.
    /// </summary>
    private int _value;

    void Start() {
        float startRotation = UnityEngine.Random.Range(0, 360);
        _spiner.transform.SetLocalEulerAngleZ(startRotation);
        _buttonSpin.SetActive(true);
        _buttonContinueSpin.SetActive(false);
        _buttonNoThanks.SetActive(false);
        if (AdManager.Instance.CanShowVideoAd()) {
            _buttonRoulette.SetActive(true);
        } else {
            _buttonRoulette.SetActive(false);
        }

        _destinateRotation = 0;
        _isStarting = false;
        _currentSpeed = 0;
        _increasingSpeed = 0;
        _maxSpeed = 0;
        _isSlowDown = false;
    }

    void FixedUpdate() {
        if (!_isStarting) {
            return;
        }

        // Added every fixed tick: while speeding up it grows by 0.15 per tick to a cap of 10, and
        // during braking it is negative.
        _currentSpeed += _increasingSpeed;
        if (_currentSpeed > _maxSpeed) {
            float angle = _spiner.transform.localEulerAngles.z;
            // The spinner turns toward lower angles, so the remaining travel is negative: from 200
            // degrees with target 10 it is 10 - 1080 - 200 = -1270.
            float distance = _destinateRotation - 1080f - angle;
            float stepDistance = _currentSpeed * Time.fixedDeltaTime;
            // This is v squared over 2d per tick. At speed 1205 with a 0.02 s tick the step is
            // 24.1, giving about -11.4 per tick, so the wheel stops after roughly 105 ticks,
            // having turned about 1270 degrees, and lands on the target angle.
            _increasingSpeed = stepDistance * stepDistance / distance * 0.5f / Time.fixedDeltaTime;
            _isSlowDown = true;
        }
        if (!_isSlowDown) {
            _increasingSpeed += 0.15f;
            if (_increasingSpeed > 10f) {
                _increasingSpeed = 10f;
            }
        }

        _spiner.transform.AddLocalEulerAngleZ(-_currentSpeed * Time.fixedDeltaTime);
        if (_currentSpeed < 0) {
            _isStarting = false;
            ShowRewards();
        }
    }

    void ShowRewards() {
        int baseValue = 25;
        if(_value < 50){
            baseValue = 5;
        }else if(_value < 100){
            baseValue = 10;
        }else{
            baseValue = 25;
        } 
        baseValue = 5;

        // With baseValue at 5 here, a prize of 150 spawns 30 coins that each credit 5, adding the
        // full 150.
        int coinCount = _value / baseValue;
        for (int i = 0; i < coinCount; i++) {
            UISprite coin = Instantiate(_baseCoin, this.transform);
            coin.gameObject.SetActive(true);
            coin.transform.SetLocalScale(0, 0, 0);

            Sequence seq = DOTween.Sequence();

            // Each delay is i times a random 0.25 to 0.4, divided by the count, so all coins set
            // off within 0.4 seconds however many there are.
            seq.AppendInterval(i * UnityEngine.Random.Range(0.25f, 0.4f) / coinCount);
            seq.AppendCallback(() => {
                coin.transform.DOLocalMove(new Vector3(UnityEngine.Random.Range(-50f, 50f), UnityEngine.Random.Range(60f, 130f), 0), 0.55f).SetEase(Ease.InOutBack);
            });
            seq.Append(coin.transform.DOScale(1, 0.6f));
            seq.AppendInterval(0.05f);
            seq.Append(coin.transform.DOMove(_coinUI.transform.position, UnityEngine.Random.Range(0.2f, 0.4f)).SetEase(Ease.InCubic));
            // Coins are credited one by one as they arrive, so the prize is fully added only after
            // the last coin lands.
            seq.AppendCallback(() => {
                AddCoin(baseValue);
                Destroy(coin.gameObject);
            });
        }

        // The +value label and icon fade in at 0.5 s and reverse at 1 s; at 1.5 s they are
        // disabled and the continue button is offered.
        Sequence animValueSeq = DOTween.Sequence();
        animValueSeq.AppendInterval(0.5f);
        animValueSeq.AppendCallback(()=>{
            _labelCoinTotal.text = string.Format("+{0}", _value);
            _labelCoinTotal.GetComponent<TweenAlpha>().enabled = true;
            _labelCoinTotal.GetComponent<TweenPosition>().enabled = true;
            _labelCoinTotal.GetComponent<TweenAlpha>().PlayForward();
            _labelCoinTotal.GetComponent<TweenPosition>().PlayForward();

            _iconCoinTotal.GetComponent<TweenAlpha>().enabled = true;
            _iconCoinTotal.GetComponent<TweenPosition>().enabled = true;
            _iconCoinTotal.GetComponent<TweenAlpha>().PlayForward();
            _iconCoinTotal.GetComponent<TweenPosition>().PlayForward();
        });

        animValueSeq.AppendInterval(0.5f);
        animValueSeq.AppendCallback(()=>{
            _labelCoinTotal.GetComponent<TweenAlpha>().PlayReverse();
            _labelCoinTotal.GetComponent<TweenPosition>().PlayReverse();

            _iconCoinTotal.GetComponent<TweenAlpha>().PlayReverse();
            _iconCoinTotal.GetComponent<TweenPosition>().PlayReverse();
        });

        animValueSeq.AppendInterval(0.5f);
        animValueSeq.AppendCallback(()=>{
            _labelCoinTotal.GetComponent<TweenAlpha>().enabled = false;
            _labelCoinTotal.GetComponent<TweenPosition>().enabled = false;

            _iconCoinTotal.GetComponent<TweenAlpha>().enabled = false;
            _iconCoinTotal.GetComponent<TweenPosition>().enabled = false;
            
            ShowContinueSpin();
        });
    }

    void ShowContinueSpin() {
        _buttonContinueSpin.SetActive(true);
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(1f);
        seq.AppendCallback(() => {
            ShowNoThanks();
        });

        // Kept so OnClickedContinueSpin can kill it and stop No Thanks appearing during the ad.
        _seq = seq;
    }

    void ShowNoThanks() {
        _buttonNoThanks.SetActive(true);

    }
    void OnRouletteEnd() {

    }

    void AddCoin(int value) {
        _coinUI.AddCoinAnimate();
        UserData.Coin += value;
    }

    float GetFitRotation() {
        float rotateValue = 0;
        switch (_value) {
            case 25:
                rotateValue = -163;
                break;
            case 50:
                rotateValue = 10;
                break;
            case 100:
                rotateValue = 160;
                break;
            case 150:
                rotateValue = -35;
                break;
            case 200:
                rotateValue = -85;
                break;
            case 250:
                rotateValue = 120;
                break;
            case 300:
                rotateValue = 65;
                break;
            default:
                break;
        }

        return rotateValue;
    }

    public void OnClickedSpin() {
        // Out of 0 to 99, 300 has 1 chance in 100, 250 has 3, 200 has 5, 150 has 11, 100 has 51,
        // 50 has 20 and 25 has 9.
        int rand = UnityEngine.Random.Range(0, 100);
        if (rand < 1) {
            _value = 300;
        } else if(rand < 4){
            _value = 250;
        } else if(rand < 9){
            _value = 200;
        } else if(rand < 20){
            _value = 150;
        } else if(rand < 71){
            _value = 100;
        } else if(rand < 91){
            _value = 50;
        }else{
            _value = 25;
        }
        Debug.LogFormat($"Value: {_value}");

        _destinateRotation = GetFitRotation();
        _isStarting = true;
        _currentSpeed = 0;
        _increasingSpeed = 0;
        _maxSpeed = 1200;
        _isSlowDown = false;
        _buttonSpin.SetActive(false);
        _buttonContinueSpin.SetActive(false);
        _buttonNoThanks.SetActive(false);
    }

    public void OnClickedContinueSpin() {
        // With no video available nothing happens, and the pending No Thanks still appears.
        if (AdManager.Instance.CanShowVideoAd()) {
            if (_seq != null) {
                _seq.Kill();
            }
            ShowVideoAdsRewards();
        }
    }

    public void OnClickNothanks() {
        if (AdManager.Instance.CanShowVideoAd()) {
            _buttonRoulette.SetActive(true);
        } else {
            _buttonRoulette.SetActive(false);
        }
        _buttonSpin.SetActive(true);
        _buttonContinueSpin.SetActive(false);
        _buttonNoThanks.SetActive(false);
        _main.SetActive(false);
    }

    void ShowVideoAdsRewards() {
        // Tags the video with the roulette-continue reward before showing it.
        MainManager.Instance.RewardVideoIndex = (int)EnumRewardVideo.RouletteContinue;
        AdManager.Instance.ShowVideoAd();
    }

    void VideoAdsRewardsSuccess() {
        // After a continue the open panel goes back to its spin state; otherwise the panel is
        // shown.
        if (_main.activeSelf) {
            _buttonSpin.SetActive(true);
            _buttonContinueSpin.SetActive(false);
            _buttonNoThanks.SetActive(false);
        } else {
            _main.SetActive(true);
        }
    }

    void VideoAdsRewardsFailed() {
        _buttonNoThanks.SetActive(true);
    }

    public void FinishedPlayingMovieAd(string isSuccess) {
        // Only the exact string true counts as success; anything else shows No Thanks.
        if (isSuccess.Equals("true")) {
            VideoAdsRewardsSuccess();
        } else {
            VideoAdsRewardsFailed();
        }
    }

    public void OnClickedRoulette() {
        ShowVideoAdsRewards();
    }
}
