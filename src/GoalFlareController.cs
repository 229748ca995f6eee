/*
 * Drives the goal-reached celebration around the board. Start hides the flare by scaling it to
 * zero, makes the clear label transparent in the current color theme, and restyles every child
 * wall sprite to the wall size the game controller reports. EndGame waits briefly, then turns on
 * the particle burst and a vibration. While endGame is set, Update grows the flare to full size,
 * fades and narrows the end rectangles once it is past half size, and then shrinks it back to
 * zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoalFlareController : MonoBehaviour
{
    [SerializeField]
    private GameController _gameController;

    [SerializeField]
    private ParticleSystem _endParticle;

    [SerializeField]
    private GameObject _clearLabel;

    [SerializeField]
    private List<GameObject> _listEndRect;

    [SerializeField]
    private List<Sprite> _listWallSprite;

    /// <summary>
    /// Selects the grow phase in Update; it turns false once the flare reaches full size, after
    /// which Update only shrinks it.
    /// </summary>
    private bool scalingUp = false;
    private bool endGame = false;

    private Transform _transform;
    /// <summary>
    /// Rates are per second, scaled by Time.deltaTime: growing from 0 to 1 at 3.0 takes about a
    /// third of a second, while shrinking at 100.0 reaches zero within one frame at ordinary frame
    /// rates.
    /// </summary>
    private float animationSpeedEndGame = 3.0f;
    private float endRectSpeedEndGame = 2.5f;
    private float animationScaleEndGame = 1.0f;
    private float animationSpeedEndGameBackwards = 100.0f;

    // Use this for initialization
	void Start()
    {
        _transform = transform;
        _transform.localScale = new Vector3(0f, 0f, 0f);

        Color clearLabelColor = Define.TILE_COLOR_TOP[SingletonMonoBehaviour<MainManager>.Instance.ColorIndex];
        // Alpha zero keeps the label invisible while its color already matches the chosen theme.
        clearLabelColor.a = 0.0f;
        _clearLabel.GetComponent<UILabel>().color = clearLabelColor;

        scalingUp = true;

        //change sprites
        Color color = Define.GAME_COLOR[SingletonMonoBehaviour<MainManager>.Instance.ColorIndex];
        SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer wallRenderer in spriteRenderers)
        {
            if (!wallRenderer.gameObject.CompareTag("EndRect"))
            {
                //change sprites
                int newSpriteIndex = (int)(_gameController.LightWallScale - 1.0f);

                wallRenderer.sprite = _listWallSprite[newSpriteIndex];
                // An index above 2 still gets a sprite but keeps its current tilt.
                switch (newSpriteIndex)
                {
                    case 0:
                        wallRenderer.transform.SetLocalEulerAngleX(30.0f);
                        break;
                    case 1:
                        wallRenderer.transform.SetLocalEulerAngleX(45.0f);
                        break;
                    case 2:
                        wallRenderer.transform.SetLocalEulerAngleX(55.0f);
                        break;
                } // Switch

                // 150/255 is about 0.59 opacity in the theme color.
                wallRenderer.color = new Color(color.r, color.g, color.b, 150.0f / 255.0f);
            } // If

        } // For


    } // Start
	
    // Update is called once per frame
    void Update()
    {
        if (endGame)
        {
            if (scalingUp)
            {
                _transform.localScale = Vector3.MoveTowards(_transform.localScale, new Vector3(animationScaleEndGame, animationScaleEndGame, animationScaleEndGame), animationSpeedEndGame * Time.deltaTime);

                // End rectangles start to fade and narrow only after the flare passes half its
                // target size, 0.5 for a target of 1.0.
                if (_transform.localScale.y > animationScaleEndGame / 2.0f)
                {
                    foreach (GameObject endRect in _listEndRect)
                    {
                        SpriteRenderer spriteRenderer = endRect.GetComponent<SpriteRenderer>();
                        Color rectColor = spriteRenderer.color;
                        rectColor.a -= Time.deltaTime * endRectSpeedEndGame;
                        spriteRenderer.color = rectColor;

                        // Only the x scale heads to zero, so each rectangle collapses sideways
                        // while its height and depth stay.
                        endRect.transform.localScale = Vector3.MoveTowards(endRect.transform.localScale, new Vector3(0.0f, endRect.transform.localScale.y, endRect.transform.localScale.z), endRectSpeedEndGame * Time.deltaTime);
                    } // For
                } // If

                if (Mathf.Approximately(_transform.localScale.y, animationScaleEndGame))
                {
                    scalingUp = false;
                } // If
            }
            else
            {
                _transform.localScale = Vector3.MoveTowards(_transform.localScale, new Vector3(0.0f, 0.0f, 0.0f), animationSpeedEndGameBackwards * Time.deltaTime);
            } // If - Else

        } // If

    } // Update

    public void EndGame()
    {
        endGame = true;
        StartCoroutine(StartEndGame());
    } // EndGame

    private IEnumerator StartEndGame()
    {
        // The delay runs in the coroutine, so EndGame returns at once and the particles appear
        // 0.15 seconds later.
        yield return new WaitForSeconds(0.15f);
        _endParticle.gameObject.SetActive(true);
        CustomVibration.Do(EVibrationType.VibrateLightLong_Cancelled, false);
    } // End Game

} // Class definition
