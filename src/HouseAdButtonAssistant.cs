/*
 * Shows a new badge on the other-apps button once ten days have passed since its last press. A
 * press hides the badge, records the time and calls ShowCommonWeb.
 */
using UnityEngine;
using System;

public class HouseAdButtonAssistant: ButtonAssistant
{
    private const int INTERVAL_MOREAPPS_LASTVIEW = 10;

    [SerializeField]
    private GameObject _newBadge;

    private void Start()
    {
        DateTime now = DateTime.Now;
        DateTime pastDateTime = UserData.TimeOfPushedHouseAdButton;
        // TimeSpan.Days counts whole days only, so 9 days and 23 hours still hides the badge.
        _newBadge.SetActive((now.Subtract(pastDateTime).Days >= INTERVAL_MOREAPPS_LASTVIEW));
    }

    protected override void OnClick()
    {
        base.OnClick();
        _newBadge.SetActive(false);
        UserData.TimeOfPushedHouseAdButton = DateTime.Now;
        SingletonMonoBehaviour<CommonNativeManager>.Instance.ShowCommonWeb();
    }
}
