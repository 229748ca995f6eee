/*
 * Styles one day cell by comparing its DayIndex with the day passed to UpdateDaySprite: lower
 * indices get login_bg_2 with white DAY text, the equal index gets login_bg_1 with TODAY, and
 * higher ones get login_bg_3.
 */
using UnityEngine;

public class LoginObject : MonoBehaviour {

    private int _dayIndex;
    public int DayIndex {
        get {
            return _dayIndex;
        }

        set {
            _dayIndex = value;
        }
    }
    
    // Start is called before the first frame update
    void Start()
    {
    }

    public void UpdateDaySprite(int loginDay) {
        // With loginDay 3, cells 1 and 2 take this branch, cell 3 shows TODAY, and cells 4 onward
        // take the last branch.
        if (_dayIndex < loginDay) {
            this.GetComponent<UISprite>().spriteName = "login_bg_2";
            this.GetComponentInChildren<UILabel>().color = new Color(1, 1, 1, 1);
            this.GetComponentInChildren<UILabel>().text = string.Format("DAY{0}", _dayIndex);
        } else if (_dayIndex == loginDay) {
            this.GetComponent<UISprite>().spriteName = "login_bg_1";
            this.GetComponentInChildren<UILabel>().color = new Color(0.9764706f, 0.3137255f, 0.4862745f, 1f);
            this.GetComponentInChildren<UILabel>().text = "TODAY";
        } else {
            this.GetComponent<UISprite>().spriteName = "login_bg_3";
            this.GetComponentInChildren<UILabel>().color = new Color(1, 1, 1, 1);
            this.GetComponentInChildren<UILabel>().text = string.Format("DAY{0}", _dayIndex);
        }
    }
}
