/*
 * Reveals the title screen in steps from a coroutine started in Start, activating the logo at 0.5
 * seconds, the bottom menu at 0.85 and the tap-to-start prompt at 2.35.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TitleAnimController : MonoBehaviour
{
    public GameObject _gameLogo;
    public GameObject _bottomMenu;
    public GameObject _tapToStart;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(playAnimation());
    }

    IEnumerator playAnimation() {
        yield return new WaitForSeconds(0.5f);

        _gameLogo.SetActive(true);

        yield return new WaitForSeconds(0.35f);

        _bottomMenu.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        _tapToStart.SetActive(true);
    }

}
