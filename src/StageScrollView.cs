/*
 * Drives a paged, centred menu of eight pages on NGUI's UICenterOnChild, with arrow buttons, page
 * dots and per-page buttons. Start wires the centring callback. Update collects the PageObject
 * children on its first frame and snaps to the page for the current level. Once the first centring
 * settles, it keeps rescaling pages by their distance from the centre. Pages change through
 * SetPage, reached from the arrows or from DragPage when another page is dragged to the centre,
 * which also enables the new page's buttons and disables the others.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageScrollView : MonoBehaviour {
    [SerializeField]
    List<DotObject> _listDotObj;

    List<Transform> pageList;

    [HideInInspector]
    public UICenterOnChild center;

    /// <summary>
    /// Count that SetPage wraps against; pageList must hold at least this many entries, or centring
    /// on the last index throws.
    /// </summary>
    int pageCount = 8;

    /// <summary>
    /// Stays -1 until the first SetPage, then ranges from 0 to pageCount-1. A page's index is its
    /// PageObject LevelIndex minus 1.
    /// </summary>
    [HideInInspector]
    public int CurrentPageIndex = -1;

    public UIButton _leftButton;
    public UIButton _rightButton;

    [SerializeField]
    UIButton _vibrateButton;

    [SerializeField]
    UIButton _helpButton;

    [SerializeField]
    List<UIButton> _listShopButton;

    [SerializeField]
    UIButton _videoButton;

    [SerializeField]
    UIButton _restoreButton;

    void Start() {
        var isVibrate = UserData.IsVibrate;
        updateToggle(isVibrate);
        pageList = new List<Transform>();
        center = GetComponent<UICenterOnChild>();
        center.onCenter = DragPage;
    }

    /// <summary>
    /// Stays false until the first centring on the current page has settled, so the distance
    /// scaling does not fight the initial snap.
    /// </summary>
    bool _isCanScale;

    void Update() {
        // This branch runs once, because it fills pageList; the first frame after Start does the
        // collection.
        if (pageList.Count == 0) {
            var pageObjects = GetComponentsInChildren<PageObject>();
            foreach (var v in pageObjects) {
                // The page with LevelIndex CurrentLevel+2 is the one SetPage(CurrentLevel+1)
                // centres on, so it starts near full size while the rest start at the 0.75
                // minimum.
                if (v.LevelIndex == MainManager.Instance.CurrentLevel + 2) {
                    v.transform.SetLocalScale(0.957159f, 0.957159f, 1f);
                } else {
                    v.transform.SetLocalScale(0.75f, 0.75f, 1f);
                }
                pageList.Add(v.transform);
            }
            // A very stiff spring makes the first centring practically instant; DragPage lowers it
            // to 15 afterwards.
            center.springStrength = 100000f;
            SetPage(MainManager.Instance.CurrentLevel + 1);
        } else if (_isCanScale) {
            foreach (var v in pageList) {
                var distance = Vector3.Distance(Vector3.zero, v.transform.position);

                // Scale grows linearly from 0.75 at 0.7 world units or more from the origin to 1.0
                // at the origin. For example, distance 0.35 gives rate 0.5, closeness 0.5 and
                // scale 0.875.
                var rate = distance / 0.7f;
                if (rate > 1f) {
                    rate = 1f;
                }
                var closeness = 1f - rate;

                var oldScale = v.transform.localScale;
                var newScale = new Vector3(0.75f + closeness * 0.25f, 0.75f + closeness * 0.25f, 1f);
                // Writes only when the scale changed, skipping transform updates for pages at
                // rest.
                if (newScale != oldScale) {
                    v.transform.SetLocalScale(newScale.x, newScale.y, newScale.z);
                }
            }
        }

        // Keeps the left arrow mirrored across x = 0 from the right arrow every frame.
        _leftButton.transform.SetLocalPositionX(-_rightButton.transform.localPosition.x);
    }

    public void OnClickNext() {
        // The += changes CurrentPageIndex before the call, and SetPage then normalises it. Both
        // end arrows are disabled, so these normally stay in range.
        SetPage(CurrentPageIndex += 1);
    }

    public void OnClickPrev() {
        SetPage(CurrentPageIndex -= 1);
    }

    /// <summary>
    /// onCenter callback; objects without a PageObject are ignored. If the centred page is already
    /// the current one, centring has finished: scaling starts after 0.2 s and the spring softens
    /// for later drags. Otherwise SetPage records the new page, centres it and updates buttons and
    /// dots.
    /// </summary>
    public void DragPage(GameObject centeredObject) {
        var pageObject = centeredObject.GetComponent<PageObject>();
        if (pageObject != null) {
            var pageIndex = pageObject.LevelIndex - 1;
            if (pageIndex == CurrentPageIndex) {
                StartCoroutine(ActiveScale());
                center.springStrength = 15f;
            } else {
                SetPage(pageIndex);
            }
        }
    }

    IEnumerator ActiveScale() {
        yield return new WaitForSeconds(0.2f);
        _isCanScale = true;
    }

    public void SetPage(int pageIndex) {
        // Help and vibrate buttons are active only on page 0. Shop, video and restore buttons are
        // active only on page 1, where video and restore tween in, tweening back out on other
        // pages.
        if (pageIndex == 0) {
            _helpButton.enabled = true;
            _vibrateButton.enabled = true;
        } else {
            _helpButton.enabled = false;
            _vibrateButton.enabled = false;
        }
        if (pageIndex == 1) {
            foreach (var v in _listShopButton) {
                if (v != null) {
                    v.enabled = true;
                }
            }
            if (_videoButton != null) {
                _videoButton.enabled = true;
                var videoTP = _videoButton.GetComponent<TweenPosition>();
                videoTP.enabled = true;
                videoTP.PlayForward();
            }
            if (_restoreButton != null) {
                _restoreButton.enabled = true;
                var restoreTP = _restoreButton.GetComponent<TweenPosition>();
                restoreTP.enabled = true;
                restoreTP.PlayForward();
            }
        } else {
            foreach (var v in _listShopButton) {
                if (v != null) {
                    v.enabled = false;
                }
            }
            if (_videoButton != null) {
                _videoButton.enabled = false;
                var videoTP = _videoButton.GetComponent<TweenPosition>();
                videoTP.enabled = true;
                videoTP.PlayReverse();
            }
            if (_restoreButton != null) {
                _restoreButton.enabled = false;
                var restoreTP = _restoreButton.GetComponent<TweenPosition>();
                restoreTP.enabled = true;
                restoreTP.PlayReverse();
            }
        }
        // Out-of-range indices wrap: 8 or more goes to 0, and any negative goes to 7.
        if (pageIndex >= pageCount) {
            CurrentPageIndex = 0;
        } else if (pageIndex < 0) {
            CurrentPageIndex = pageCount - 1;
        } else {
            CurrentPageIndex = pageIndex;
        }
        if (CurrentPageIndex == 0) {
            _leftButton.isEnabled = false;
        } else {
            _leftButton.isEnabled = true;
        }
        if (CurrentPageIndex == pageCount - 1) {
            _rightButton.isEnabled = false;
        } else {
            _rightButton.isEnabled = true;
        }
        // Before Update has collected the pages, only the index and arrow states change.
        if (pageList.Count > 0) {
            center.CenterOn(pageList[CurrentPageIndex]);
            UpdateDotWithIndex();
        }
    }

    void UpdateDotWithIndex() {
        foreach (var v in _listDotObj) {
            if (v.DotIndex == CurrentPageIndex) {
                v.UpdateState(true);
            } else {
                v.UpdateState(false);
            }
        }
    }

    /// <summary>
    /// Stores the setting and dims the button to half alpha when vibration is off. Normal, pressed
    /// and hover get the same colour so NGUI's state tinting never undoes the dimming, and
    /// UpdateColor(true) applies it at once.
    /// </summary>
    public void updateToggle(bool isVibrate) {
        UserData.IsVibrate = isVibrate;

        var alpha = isVibrate ? 1f : 0.5f;
        _vibrateButton.gameObject.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, alpha);
        _vibrateButton.defaultColor = new Color(1f, 1f, 1f, alpha);
        _vibrateButton.pressed = new Color(1f, 1f, 1f, alpha);
        _vibrateButton.hover = new Color(1f, 1f, 1f, alpha);
        _vibrateButton.UpdateColor(true);
    }
}
