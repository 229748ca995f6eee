/*
 * Builds and runs one puzzle board on which the player rolls a box-shaped block across floor tiles
 * towards a goal area. InitBoard reads a JSON stage from Resources and instantiates the floor
 * tiles, the block's unit pieces and a jelly cube. It centres the map, player and goal around a
 * common origin and precomputes, for every solution move, the tiles the block will cover. Update
 * waits for the tiles to reach their target scale and then starts both the real and the hint
 * player. Paid hints reveal the precomputed steps five at a time, and ResetStage rebuilds the
 * board and replays hints already bought for free; stage 0 instead runs a timed tutorial through
 * ShowNextStep.
 */
using DG.Tweening;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    [SerializeField] private PlayerController _playerController;
    [SerializeField] private HintPlayerController _hintPlayerController;
    [SerializeField] private MapController _mapController;
    [SerializeField] private GoalFlareController _goalController;
    /// <summary>
    /// Background effect objects indexed by level minus one; levels beyond the end of the list
    /// reuse the last entry.
    /// </summary>
    [SerializeField] private List<GameObject> _listEffect;
    /// <summary>
    /// Extra particle object, switched on only for level 4 and only when the effect list has an
    /// entry for that level.
    /// </summary>
    [SerializeField] private GameObject _lv4Particle;


    [SerializeField] private TileObject _tilePrefab;
    [SerializeField] private GameObject _playerPrefab;
    [SerializeField] private GameObject _jellyCubePrefab;
    [SerializeField] private GameObject _lightWallPrefab;

    [SerializeField] private UIButton _resetGame;
    [SerializeField] private UIButton _backToSelect;
    [SerializeField] private UIButton _hintButton;
    [SerializeField] private UI2DSprite _gameBackground;

    [SerializeField] private GameObject _gameMenu;
    [SerializeField] private GameObject _levelLabel1;
    [SerializeField] private GameObject _levelLabel2;

    [SerializeField] private GameObject _hintPopup;
    [SerializeField] private GameObject _hintJP;
    [SerializeField] private GameObject _hintEN;
    [SerializeField] private GameObject _hintNoCoinJP;
    [SerializeField] private GameObject _hintNoCoinEN;

    [SerializeField] private CameraController _cameraController;
    [SerializeField] private GameObject _tutorial;
    [SerializeField] private GameObject _helpText1;
    [SerializeField] private GameObject _helpText2;
    [SerializeField] private GameObject _helpText3;
    [SerializeField] private GameObject _helpText4;
    [SerializeField] private GameObject _helpText5;
    [SerializeField] private GameObject _helpText6;
    [SerializeField] private GameObject _helpHand;
    [SerializeField] private GameObject _step7Info1;
    [SerializeField] private GameObject _step7Info2;
    [SerializeField] private GameObject _whiteFront;

    /// <summary>
    /// Set by InitBoard when the stage number is 0; it decides whether the timed tutorial sequence
    /// is scheduled.
    /// </summary>
    [HideInInspector] public bool IsTutorial;
    /// <summary>
    /// Counts ShowNextStep calls; it is incremented before the switch, so the first call runs case
    /// 1 and any call after the tenth matches no case.
    /// </summary>
    int _tutorialStep = 0;
    /// <summary>
    /// Floor tiles spawned for the current board, in map parse order; ResetStage empties it before
    /// InitBoard refills it.
    /// </summary>
    private List<TileObject> _listFloorTile = new List<TileObject>();
    /// <summary>
    /// One entry per solution move, holding the floor tiles the block covers after that move, so
    /// index i lines up with _listMove[i].
    /// </summary>
    private List<List<TileObject>> _listHintStep = new List<List<TileObject>>();
    /// <summary>
    /// Step texts from the stage file; they are only ever tested with Contains, so extra characters
    /// around the direction word do not affect matching.
    /// </summary>
    private List<string> _listMove = new List<string>();
    /// <summary>
    /// Mean world position of all floor tiles, taken after map, player and goal have been shifted
    /// into place.
    /// </summary>
    [HideInInspector] public Vector3 CenterMap;
    /// <summary>
    /// Number of map rows containing at least one non-zero cell; InitBoard only increments it, so
    /// ResetStage zeroes it first.
    /// </summary>
    [HideInInspector] public int RowCount;
    /// <summary>
    /// Larger side, in tiles, of the bounding box around all goal tiles; a goal area 2 tiles wide
    /// and 3 deep gives 3.
    /// </summary>
    [HideInInspector] public float LightWallScale = 1;
    /// <summary>
    /// False until every floor tile has reached its target scale; Update uses it to start play
    /// exactly once per build.
    /// </summary>
    private bool _isFinishTileAnim;
    /// <summary>
    /// Overwritten by every row InitBoard reads, so it ends up as the length of map[0]; with
    /// _boardHeight it gives the half-board shift.
    /// </summary>
    private int _boardWidth;
    private int _boardHeight;
    /// <summary>
    /// Set by ResetStage so that the next ShowHint call, issued from Update after the rebuild,
    /// replays hints without charging coins.
    /// </summary>
    private bool _isReset;
    private bool _isShowHint;
    /// <summary>
    /// Number of solution steps unlocked by each hint purchase.
    /// </summary>
    private int _hintStep = 5;
    /// <summary>
    /// Index of the last step unlocked by purchase, -1 when none; ResetStage leaves it unchanged,
    /// so bought hints outlive a reset.
    /// </summary>
    private int _currentHintStep = -1;
    /// <summary>
    /// Index of the last step already revealed; the next ShowHint reveals the steps after it up to
    /// _currentHintStep.
    /// </summary>
    private int _passedHintStep = -1;

    void Start()
    {
        // Reset before building because InitBoard reads the button colour from TILE_COLOR_TOP at
        // this index.
        SingletonMonoBehaviour<MainManager>.Instance.ColorIndex = 0;

        InitBoard();
    }

    private void InitBoard()
    {
        transform.SetLocalPosition(0f, 0f, 0f);

        int currentLevel = SingletonMonoBehaviour<MainManager>.Instance.CurrentLevel;
        int currentStage = SingletonMonoBehaviour<MainManager>.Instance.CurrentStage;
        CacheData.Entity.StageNo = currentStage;

        // Starting hint price by level: 50 for level 1, rising by 30 per level to 200 at level 6;
        // other levels keep the current price. ResetStage calls InitBoard again, so a reset also
        // restores this base price after ShowHint has doubled it.
        switch (currentLevel)
        {
            case 1:
                SingletonMonoBehaviour<MainManager>.Instance.HintCoin = 50;
                break;
            case 2:
                SingletonMonoBehaviour<MainManager>.Instance.HintCoin = 80;
                break;
            case 3:
                SingletonMonoBehaviour<MainManager>.Instance.HintCoin = 110;
                break;
            case 4:
                SingletonMonoBehaviour<MainManager>.Instance.HintCoin = 140;
                break;
            case 5:
                SingletonMonoBehaviour<MainManager>.Instance.HintCoin = 170;
                break;
            case 6:
                SingletonMonoBehaviour<MainManager>.Instance.HintCoin = 200;
                break;
            default:
                break;
        }

        Color currentColor = Define.TILE_COLOR_TOP[SingletonMonoBehaviour<MainManager>.Instance.ColorIndex];
        // On iPad a dedicated background is loaded at a fixed 1024 by 1365 size; otherwise the
        // widget's width and height are saved and restored around the sprite swap, so the final
        // dimensions are the original ones.
        if (Define.IsIpad())
        {
            _gameBackground.sprite2D = Resources.Load(string.Format("Background/main_back_{0}_ipad", currentLevel), typeof(Sprite)) as Sprite;
            _gameBackground.width = 1024;
            _gameBackground.height = 1365;
        }
        else
        {
            int width = _gameBackground.width;
            int height = _gameBackground.height;
            _gameBackground.sprite2D = Resources.Load(string.Format("Background/main_back_{0}", currentLevel), typeof(Sprite)) as Sprite;
            _gameBackground.width = width;
            _gameBackground.height = height;
        }

        // Picks the effect for this level; when the level number runs past the list, for example
        // level 7 with six effects (6 > 5), the last effect is shown instead.
        if (currentLevel - 1 > _listEffect.Count - 1)
        {
            _listEffect[_listEffect.Count - 1].SetActive(true);
        }
        else
        {
            _listEffect[currentLevel - 1].SetActive(true);
            if (currentLevel == 4)
            {
                _lv4Particle.SetActive(true);
            }
        }

        _resetGame.defaultColor = currentColor;
        _resetGame.hover = currentColor;
        _backToSelect.defaultColor = currentColor;
        _backToSelect.hover = currentColor;

        // Stage 0 is the tutorial: the level labels and the in-game menu are hidden, and the timed
        // sequence at the end of this method drives play.
        if (currentStage == 0)
        {
            IsTutorial = true;
            _levelLabel1.SetActive(false);
            _levelLabel2.SetActive(false);
            _gameMenu.SetActive(false);
        }

        // Stage files are loaded from Resources as level_L/stage_S. If none loads, no board is
        // built; Update then finds no tiles and starts the players straight away.
        string path = string.Format("level_{0}/stage_{1}", currentLevel, currentStage);
        TextAsset textMap = Resources.Load(path) as TextAsset;
        if (textMap)
        {
            List<TileModel> listTileData = new List<TileModel>();
            List<TileModel> listPlayerData = new List<TileModel>();
            // The root holds a map grid of bit masks, an info object with the block's size, and a
            // steps list of moves.
            var root = JSON.Parse(textMap.ToString());
            JSONArray map = root["map"].AsArray;
            _boardHeight = map.Count;
            // Rows are read from last to first, and z is map.Count - 1 - y, so the last JSON row
            // gets z 0; with 5 rows, map[4] is z 0 and map[0] is z 4.
            for (int y = map.Count - 1; y >= 0; y--)
            {
                JSONArray row = map[y].AsArray;
                _boardWidth = row.Count;
                // Makes RowCount rise at most once per row, on the first set bit found in it.
                bool firstCheck = false;
                for (int x = 0; x < row.Count; x++)
                {
                    // Each cell is a bit mask, and every TileType whose bit is set yields its own
                    // model at the same address, so one cell can give both a floor model and a
                    // player model. A type whose value is 0 can never match.
                    foreach (TileModel.TileType type in Enum.GetValues(typeof(TileModel.TileType)))
                    {
                        if ((row[x].AsInt & (int)type) != 0)
                        {
                            TileModel data = new TileModel();
                            data.TileAddress = new Vector3(x, 0, map.Count - 1 - y);
                            data.ModelType = type;
                            // Player bits mark the block's starting footprint and produce no tile
                            // of their own.
                            if (type == TileModel.TileType.TileTypePlayer)
                            {
                                listPlayerData.Add(data);
                            }
                            else
                            {
                                listTileData.Add(data);
                            }

                            if (!firstCheck)
                            {
                                firstCheck = true;
                                RowCount++;
                            }
                        }
                    }
                }
            }

            int count = 1;
            List<TileObject> listFloorTileByPlayer = new List<TileObject>();
            // Every non-player model becomes a tile named TileFloor1, TileFloor2 and so on. Tiles
            // whose address equals a player model's address form the starting footprint used to
            // simulate the hint steps below.
            foreach (TileModel model in listTileData)
            {
                TileObject floorTile = Instantiate(_tilePrefab, _mapController.transform);
                floorTile.ObjModel = model;
                floorTile.InitTileObject();
                floorTile.transform.SetLocalPosition(floorTile.ObjModel.TileAddress.x, floorTile.ObjModel.TileAddress.y, floorTile.ObjModel.TileAddress.z);
                floorTile.gameObject.name = string.Format("TileFloor{0}", count);
                _listFloorTile.Add(floorTile);
                count++;
                foreach (TileModel model2 in listPlayerData)
                {
                    if (model2.TileAddress == model.TileAddress)
                    {
                        listFloorTileByPlayer.Add(floorTile);
                    }
                }
            }

            // Bounding box of goal tiles only: the goal marker sits at its centre, and the light
            // wall scale uses its larger side. Goal tiles at x 2..3 and z 5..7 give a centre of
            // (2.5, 6) and a scale of max(2, 3) = 3.
            float xMin = 10000;
            float zMin = 10000;
            float xMax = -10000;
            float zMax = -10000;
            foreach (TileModel model in listTileData)
            {
                if (model.ModelType == TileModel.TileType.TileTypeGoal)
                {
                    if (model.TileAddress.x < xMin)
                    {
                        xMin = model.TileAddress.x;
                    }

                    if (model.TileAddress.z < zMin)
                    {
                        zMin = model.TileAddress.z;
                    }

                    if (model.TileAddress.x > xMax)
                    {
                        xMax = model.TileAddress.x;
                    }

                    if (model.TileAddress.z > zMax)
                    {
                        zMax = model.TileAddress.z;
                    }
                }
            }
            _goalController.transform.SetLocalPosition((xMin + xMax) * 0.5f, 0.096f, (zMin + zMax) * 0.5f);

            float lightWallWidth = xMax - xMin;
            float lightWallHeight = zMax - zMin;
            lightWallWidth += 1;
            lightWallHeight += 1;
            LightWallScale = lightWallWidth > lightWallHeight ? lightWallWidth : lightWallHeight;

            JSONObject info = root["info"].AsObject;
            int playerX = info["playerx"].AsInt;
            int playerY = info["playery"].AsInt;
            int playerZ = info["playerz"].AsInt;
            // Spawns one piece per unit cell of the block. i * 0.5 + (i - 1) * 0.5 equals i - 0.5,
            // so pieces sit at 0.5, 1.5, 2.5 and so on, the centres of unit cells measured from
            // the controller's corner.
            for (int i = 1; i <= playerX; i++)
            {
                for (int j = 1; j <= playerY; j++)
                {
                    for (int k = 1; k <= playerZ; k++)
                    {
                        GameObject player = Instantiate(_playerPrefab, _playerController.transform);
                        player.transform.SetLocalPosition(i * 0.5f + (i - 1) * 0.5f, j * 0.5f + (j - 1) * 0.5f, k * 0.5f + (k - 1) * 0.5f);
                    }
                }
            }

            // The controller goes to the footprint's lowest x and z minus half a tile, so the
            // first piece, offset by 0.5, lands on the centre of the corner tile.
            float xMinPlayer = 10000;
            float zMinPlayer = 10000;
            foreach (TileModel model in listPlayerData)
            {
                if (model.TileAddress.x < xMinPlayer)
                {
                    xMinPlayer = model.TileAddress.x;
                }

                if (model.TileAddress.z < zMinPlayer)
                {
                    zMinPlayer = model.TileAddress.z;
                }
            }
            _playerController.transform.SetLocalPosition(xMinPlayer - 0.5f, 0.096f, zMinPlayer - 0.5f);

            // Map, player and goal are each moved by half the board size so the board is centred
            // on their shared origin. These are relative shifts, which is why ResetStage zeroes
            // the transforms before rebuilding.
            _mapController.transform.SetLocalPositionX(_mapController.transform.localPosition.x - _boardWidth * 0.5f);
            _mapController.transform.SetLocalPositionZ(_mapController.transform.localPosition.z - _boardHeight * 0.5f);

            _playerController.transform.SetLocalPositionX(_playerController.transform.localPosition.x - _boardWidth * 0.5f);
            _playerController.transform.SetLocalPositionZ(_playerController.transform.localPosition.z - _boardHeight * 0.5f);

            _goalController.transform.SetLocalPositionX(_goalController.transform.localPosition.x - _boardWidth * 0.5f);
            _goalController.transform.SetLocalPositionZ(_goalController.transform.localPosition.z - _boardHeight * 0.5f);

            // The jelly cube is scaled to the block's dimensions and placed at their half-extents,
            // the middle of the block, under the player controller.
            GameObject jellycube = Instantiate(_jellyCubePrefab, _playerController.transform);
            jellycube.transform.SetLocalScale(info["playerx"].AsFloat, info["playery"].AsFloat, info["playerz"].AsFloat);
            jellycube.transform.SetLocalPosition(playerX / 2f, playerY / 2f, playerZ / 2f);

            // The hint player gets the same scale and is placed 0.01 below the jelly cube's world
            // position.
            _hintPlayerController.transform.SetLocalScale(info["playerx"].AsFloat, info["playery"].AsFloat, info["playerz"].AsFloat);
            _hintPlayerController.transform.SetPosition(jellycube.transform.position.x, jellycube.transform.position.y - 0.01f, jellycube.transform.position.z);

            // Working copy of the block's dimensions, updated as each step is simulated.
            int sizeX = playerX;
            int sizeY = playerY;
            int sizeZ = playerZ;

            // Simulates the solution. For each move, the newly covered tiles are floor tiles in
            // the same row or column as a current footprint tile, 1 to sizeY tiles away in the
            // move's direction, minus the current footprint. Only tiles that exist on the board
            // can be picked. The direction checks run in the order left, right, up, down, and the
            // first word found wins.
            JSONArray steps = root["steps"].AsArray;
            for (int i = 0; i < steps.Count; i++)
            {
                string move = steps[i].ToString();
                _listMove.Add(move);
                List<TileObject> listHintObj = new List<TileObject>();

                foreach (TileObject tile in _listFloorTile)
                {
                    // Left means decreasing x on the same z: a footprint tile at x 5 with sizeY 2
                    // adds the tiles at x 3 and x 4.
                    if (move.Contains("left"))
                    {
                        foreach (TileObject tileP in listFloorTileByPlayer)
                        {
                            if (tile.ObjModel.TileAddress.z == tileP.ObjModel.TileAddress.z)
                            {
                                if (tile.ObjModel.TileAddress.x >= tileP.ObjModel.TileAddress.x - sizeY)
                                {
                                    if (tile.ObjModel.TileAddress.x <= tileP.ObjModel.TileAddress.x - 1)
                                    {
                                        if (!listHintObj.Contains(tile) && !listFloorTileByPlayer.Contains(tile))
                                        {
                                            listHintObj.Add(tile);
                                        }

                                    }
                                }
                            }
                        }
                    }
                    else if (move.Contains("right"))
                    {
                        // Right mirrors left, taking x + 1 to x + sizeY on the same z.
                        foreach (TileObject tileP in listFloorTileByPlayer)
                        {
                            if (tile.ObjModel.TileAddress.z == tileP.ObjModel.TileAddress.z)
                            {
                                if (tile.ObjModel.TileAddress.x >= tileP.ObjModel.TileAddress.x + 1)
                                {
                                    if (tile.ObjModel.TileAddress.x <= tileP.ObjModel.TileAddress.x + sizeY)
                                    {
                                        if (!listHintObj.Contains(tile) && !listFloorTileByPlayer.Contains(tile))
                                        {
                                            listHintObj.Add(tile);
                                        }

                                    }
                                }
                            }
                        }
                    }
                    else if (move.Contains("up"))
                    {
                        // Up takes z + 1 to z + sizeY in the same x column.
                        foreach (TileObject tileP in listFloorTileByPlayer)
                        {
                            if (tile.ObjModel.TileAddress.x == tileP.ObjModel.TileAddress.x)
                            {
                                if (tile.ObjModel.TileAddress.z >= tileP.ObjModel.TileAddress.z + 1)
                                {
                                    if (tile.ObjModel.TileAddress.z <= tileP.ObjModel.TileAddress.z + sizeY)
                                    {
                                        if (!listHintObj.Contains(tile) && !listFloorTileByPlayer.Contains(tile))
                                        {
                                            listHintObj.Add(tile);
                                        }

                                    }
                                }
                            }
                        }
                    }
                    else if (move.Contains("down"))
                    {
                        // Down takes z - sizeY to z - 1 in the same x column.
                        foreach (TileObject tileP in listFloorTileByPlayer)
                        {
                            if (tile.ObjModel.TileAddress.x == tileP.ObjModel.TileAddress.x)
                            {
                                if (tile.ObjModel.TileAddress.z >= tileP.ObjModel.TileAddress.z - sizeY)
                                {
                                    if (tile.ObjModel.TileAddress.z <= tileP.ObjModel.TileAddress.z - 1)
                                    {
                                        if (!listHintObj.Contains(tile) && !listFloorTileByPlayer.Contains(tile))
                                        {
                                            listHintObj.Add(tile);
                                        }

                                    }
                                }
                            }
                        }
                    }
                }

                // Rolling sideways swaps width and height, and rolling forward or back swaps depth
                // and height. A block sized 1, 2, 1 in x, y, z that moves left becomes 2, 1, 1, so
                // the next step reaches only 1 tile ahead instead of 2.
                if (move.Contains("left") || move.Contains("right"))
                {
                    int temp = sizeX;
                    sizeX = sizeY;
                    sizeY = temp;
                }
                else if (move.Contains("up") || move.Contains("down"))
                {
                    int temp = sizeZ;
                    sizeZ = sizeY;
                    sizeY = temp;
                }

                // The newly covered tiles become the footprint for the next move. A copy is made,
                // so clearing the footprint list on the next pass leaves the stored step intact.
                listFloorTileByPlayer.Clear();
                listFloorTileByPlayer = new List<TileObject>(listHintObj);
                _listHintStep.Add(listHintObj);
            }

            // Averaged after the half-board shift, so CenterMap reflects the final layout in world
            // space.
            Vector3 positionSum = Vector3.zero;
            foreach (TileObject tile in _listFloorTile)
            {
                positionSum += tile.transform.position;
            }
            CenterMap = positionSum / _listFloorTile.Count;

            // The map is activated and both players initialised here, but neither player is
            // started until Update sees every tile finished.
            _mapController.gameObject.SetActive(true);
            _hintPlayerController.InitPlayer();
            _playerController.InitPlayer();

            _playerController.gameObject.SetActive(true);

            // Ten ShowNextStep calls 2.5 seconds apart, at 0, 2.5, ... 22.5 seconds; the tenth
            // leaves the scene.
            if (IsTutorial)
            {
                float delayTime = 2.5f;
                Sequence sequence = DOTween.Sequence();
                sequence.AppendCallback(ShowNextStep);
                sequence.AppendInterval(delayTime);
                sequence.AppendCallback(ShowNextStep);
                sequence.AppendInterval(delayTime);
                sequence.AppendCallback(ShowNextStep);
                sequence.AppendInterval(delayTime);
                sequence.AppendCallback(ShowNextStep);
                sequence.AppendInterval(delayTime);
                sequence.AppendCallback(ShowNextStep);
                sequence.AppendInterval(delayTime);
                sequence.AppendCallback(ShowNextStep);
                sequence.AppendInterval(delayTime);
                sequence.AppendCallback(ShowNextStep);
                sequence.AppendInterval(delayTime);
                sequence.AppendCallback(ShowNextStep);
                sequence.AppendInterval(delayTime);
                sequence.AppendCallback(ShowNextStep);
                sequence.AppendInterval(delayTime);
                sequence.AppendCallback(ShowNextStep);
                sequence.Play();
            }
        }
    }

    /// <summary>
    /// For each step, counts matches between its tiles and the addresses returned by the player's
    /// GetReachedTiles, and records the step when the count equals the step's tile count. Returns
    /// the highest such index, or -1 if none qualifies; an empty step always qualifies.
    /// </summary>
    private int GetPlayerHintStep()
    {
        int reachedStep = -1;
        for (int i = 0; i < _listHintStep.Count; i++)
        {
            List<TileObject> listHintStep = _listHintStep[i];
            List<Vector3> listReachedTilAddresses = _playerController.GetReachedTiles();
            int count = 0;
            foreach (TileObject tileObj in listHintStep)
            {
                foreach (Vector3 addr in listReachedTilAddresses)
                {
                    if (tileObj.ObjModel.TileAddress == addr)
                    {
                        count++;
                    }
                }
            }

            if (count == listHintStep.Count)
            {
                reachedStep = i;
            }
        }

        return reachedStep;
    }

    /// <summary>
    /// Advances the tutorial by one beat. Cases 2 to 8 each slide the pointing hand 150 units from
    /// its rest point (0, -250), then hide it and put it back, while sending the real player down,
    /// right, up, right, down, down and right in turn. Text panels fade in through TweenAlpha, the
    /// previous panel fades out through PlayReverse, and everything shown is moved to layer 20.
    /// </summary>
    public void ShowNextStep()
    {
        _tutorialStep++;

        float moveTime = 0.8f;
        float handPosY = -250f;
        float distance = 150;

        switch (_tutorialStep)
        {
            case 1:
                _tutorial.SetActive(true);
                _helpText1.SetActive(true);
                _helpText1.GetComponent<TweenAlpha>().enabled = true;
                _tutorial.SetLayerInChildren(20);
                _helpText1.SetLayerInChildren(20);
                break;
            case 2:
                _helpHand.SetActive(true);
                _helpText2.SetActive(true);
                _helpText1.GetComponent<TweenAlpha>().PlayReverse();
                _helpText2.GetComponent<TweenAlpha>().enabled = true;
                _helpHand.SetLayerInChildren(20);
                _helpText2.SetLayerInChildren(20);

                Sequence sequence = DOTween.Sequence();
                // Case 2 slides the hand over 0.8 seconds; the later cases use 0.6 seconds.
                sequence.Append(_helpHand.transform.DOLocalMoveY(handPosY - distance, moveTime));
                sequence.AppendCallback(() =>
                {
                    _helpHand.SetActive(false);
                    _helpHand.transform.SetLocalPositionX(0);
                    _helpHand.transform.SetLocalPositionY(handPosY);
                });
                // The player move is issued at once and runs alongside the hand animation, not
                // after it.
                _playerController.SetupGoDown();
                break;

            case 3:
                _helpHand.SetActive(true);
                _helpHand.SetLayerInChildren(20);

                Sequence sequence3 = DOTween.Sequence();
                sequence3.Append(_helpHand.transform.DOLocalMoveX(distance, 0.6f));
                sequence3.AppendCallback(() =>
                {
                    _helpHand.SetActive(false);
                    _helpHand.transform.SetLocalPositionX(0);
                    _helpHand.transform.SetLocalPositionY(handPosY);
                });
                _playerController.SetupGoRight();
                break;

            case 4:
                _helpHand.SetActive(true);
                _helpHand.SetLayerInChildren(20);

                _helpText3.SetActive(true);
                _helpText2.GetComponent<TweenAlpha>().PlayReverse();
                _helpText3.GetComponent<TweenAlpha>().enabled = true;
                _helpText3.SetLayerInChildren(20);

                Sequence sequence2 = DOTween.Sequence();
                sequence2.Append(_helpHand.transform.DOLocalMoveY(handPosY + distance, 0.6f));
                sequence2.AppendCallback(() =>
                {
                    _helpHand.SetActive(false);
                    _helpHand.transform.SetLocalPositionX(0);
                    _helpHand.transform.SetLocalPositionY(handPosY);
                });
                _playerController.SetupGoUp();
                break;

            case 5:
                _helpHand.SetActive(true);
                _helpHand.SetLayerInChildren(20);

                Sequence sequence4 = DOTween.Sequence();
                sequence4.Append(_helpHand.transform.DOLocalMoveX(distance, 0.6f));
                sequence4.AppendCallback(() =>
                {
                    _helpHand.SetActive(false);
                    _helpHand.transform.SetLocalPositionX(0);
                    _helpHand.transform.SetLocalPositionY(handPosY);
                });
                _playerController.SetupGoRight();
                break;

            case 6:
                _helpHand.SetActive(true);
                _helpHand.SetLayerInChildren(20);

                _helpText4.SetActive(true);
                _helpText3.GetComponent<TweenAlpha>().PlayReverse();
                _helpText4.GetComponent<TweenAlpha>().enabled = true;
                _helpText4.SetLayerInChildren(20);

                Sequence sequence5 = DOTween.Sequence();
                sequence5.Append(_helpHand.transform.DOLocalMoveY(handPosY - distance, 0.6f));
                sequence5.AppendCallback(() =>
                {
                    _helpHand.SetActive(false);
                    _helpHand.transform.SetLocalPositionX(0);
                    _helpHand.transform.SetLocalPositionY(handPosY);
                });
                _playerController.SetupGoDown();
                break;

            // Case 7 runs the same text calls as case 6, so helpText4 stays shown while the block
            // is sent down a second time.
            case 7:
                _helpHand.SetActive(true);

                _helpText4.SetActive(true);
                _helpText3.GetComponent<TweenAlpha>().PlayReverse();
                _helpText4.GetComponent<TweenAlpha>().enabled = true;
                _helpHand.SetLayerInChildren(20);
                _helpText4.SetLayerInChildren(20);

                

                Sequence sequence6 = DOTween.Sequence();
                sequence6.Append(_helpHand.transform.DOLocalMoveY(handPosY - distance, 0.6f));
                sequence6.AppendCallback(() =>
                {
                    _helpHand.SetActive(false);
                    _helpHand.transform.SetLocalPositionX(0);
                    _helpHand.transform.SetLocalPositionY(handPosY);
                });
                _playerController.SetupGoDown();
                break;

            case 8:
                _helpHand.SetActive(true);

                _helpText5.SetActive(true);
                _helpText4.GetComponent<TweenAlpha>().PlayReverse();
                _helpText5.GetComponent<TweenAlpha>().enabled = true;
                _helpHand.SetLayerInChildren(20);
                _helpText5.SetLayerInChildren(20);

                Sequence sequence7 = DOTween.Sequence();
                sequence7.Append(_helpHand.transform.DOLocalMoveX(distance, 0.6f));
                // The two info panels appear only once the hand has finished sliding; case 9 hides
                // them 2.5 seconds after this step starts.
                sequence7.AppendCallback(() =>
                {
                    _helpHand.SetActive(false);
                    _helpHand.transform.SetLocalPositionX(0);
                    _helpHand.transform.SetLocalPositionY(handPosY);

                    _step7Info1.SetActive(true);
                    _step7Info2.SetActive(true);
                    _step7Info1.SetLayerInChildren(20);
                    _step7Info2.SetLayerInChildren(20);
                });
                _playerController.SetupGoRight();
                break;

            case 9:
                _step7Info1.SetActive(false);
                _step7Info2.SetActive(false);

                _helpText6.SetActive(true);
                _helpText5.GetComponent<TweenAlpha>().PlayReverse();
                _helpText6.GetComponent<TweenAlpha>().enabled = true;
                _helpText6.SetLayerInChildren(20);

                break;

            // The white overlay is switched on just before the scene is replaced.
            case 10:
                _whiteFront.SetActive(true);

                GotoGameAfterHelp();
                break;
        }
    }

    /// <summary>
    /// A CurrentStageForHelp of zero returns to the select scene; any other value becomes the
    /// current stage, and the game scene is loaded again.
    /// </summary>
    private void GotoGameAfterHelp()
    {
        if (SingletonMonoBehaviour<MainManager>.Instance.CurrentStageForHelp == 0)
        {
            SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene("Select");
        }
        else
        {
            SingletonMonoBehaviour<MainManager>.Instance.CurrentStage = SingletonMonoBehaviour<MainManager>.Instance.CurrentStageForHelp;
            SingletonMonoBehaviour<SceneNavigator>.Instance.ReplaceScene("Game");
        }
    }

    /// <summary>
    /// Rebuilds the current stage from scratch, and only while a game is playing. Stopping this
    /// object's coroutines cancels hint reveals still in progress. _isReset makes Update replay the
    /// bought hints once the new tiles are ready.
    /// </summary>
    public void ResetStage()
    {
        if (!SingletonMonoBehaviour<GameManager>.Instance.IsPlayingGame)
        {
            return;
        }

        StopAllCoroutines();
        _isReset = true;
        foreach (TileObject tile in _listFloorTile)
        {
            if (tile != null)
            {
                // DestroyImmediate removes each object within this frame rather than at its end.
                DestroyImmediate(tile.gameObject);
            }
        }

        // GetComponentsInChildren with true includes inactive children and the controller's own
        // transform. Every spawned piece and the jelly cube are destroyed, and only objects tagged
        // Player are kept, including the controller itself when it carries that tag.
        Transform[] listTransforms = _playerController.GetComponentsInChildren<Transform>(true);
        foreach (Transform tf in listTransforms)
        {
            if (tf != null && !tf.gameObject.CompareTag("Player"))
            {
                DestroyImmediate(tf.gameObject);
            }
        }

        // _currentHintStep is not touched, while _passedHintStep returns to -1, so the replay
        // after the rebuild reveals every bought step starting from step 0.
        _isShowHint = false;
        _passedHintStep = -1;
        _hintPlayerController.StopAllCoroutines();
        _playerController.StopAllCoroutines();
        _playerController.playerStatus = PlayerController.PlayerStatusType.playerStatusNone;
        _playerController.gameObject.SetActive(false);
        _hintPlayerController.gameObject.SetActive(false);

        // Lists and counters that InitBoard fills are cleared here, because InitBoard only appends
        // to them or increments them.
        _listMove.Clear();
        RowCount = 0;
        _isFinishTileAnim = false;
        // Transforms go back to zero because InitBoard shifts map, player and goal relative to
        // their current positions; without this, each reset would move them by another half board.
        _playerController.transform.position = Vector3.zero;
        _playerController.transform.rotation = Quaternion.Euler(Vector3.zero);

        _hintPlayerController.transform.position = Vector3.zero;
        _hintPlayerController.transform.rotation = Quaternion.Euler(Vector3.zero);

        _listFloorTile.Clear();
        _listHintStep.Clear();

        _mapController.gameObject.SetActive(false);
        _mapController.transform.position = Vector3.zero;
        _mapController.transform.rotation = Quaternion.Euler(Vector3.zero);

        _goalController.transform.position = Vector3.zero;
        _goalController.transform.rotation = Quaternion.Euler(Vector3.zero);

        _cameraController.ResetPieces();

        InitBoard();
    }

    /// <summary>
    /// Runs once the last revealed step's delay has passed. It allows hint requests again, marks
    /// every step up to _currentHintStep as shown, and keeps the button disabled once the last step
    /// index is unlocked, for example with 8 steps and _currentHintStep at 9.
    /// </summary>
    IEnumerator activeHintButton(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        _isShowHint = false;
        _passedHintStep = _currentHintStep;
        if (_currentHintStep >= _listHintStep.Count - 1)
        {
            _hintButton.isEnabled = false;
        }
        else
        {
            _hintButton.isEnabled = true;
        }
    }

    /// <summary>
    /// Waits 0.8 seconds after the players start before ShowHint runs its free replay.
    /// </summary>
    IEnumerator ShowHintForReset()
    {
        yield return new WaitForSeconds(0.8f);
        ShowHint();
    }

    /// <summary>
    /// Opens the hint popup only while a game is playing, the player is ready and no hint is
    /// running. Exactly one of four panels is shown: the buy or the no-coin version, in Japanese
    /// when the system language is Japanese and in English otherwise.
    /// </summary>
    public void ShowHintPopup()
    {
        if (!SingletonMonoBehaviour<GameManager>.Instance.IsPlayingGame)
        {
            return;
        }

        if (_playerController.playerStatus != PlayerController.PlayerStatusType.playerStatusReady)
        {
            return;
        }

        if (_isShowHint)
        {
            return;
        }

        if (UserData.Coin < SingletonMonoBehaviour<MainManager>.Instance.HintCoin)
        {
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                _hintJP.SetActive(false);
                _hintEN.SetActive(false);
                _hintNoCoinJP.SetActive(true);
                _hintNoCoinEN.SetActive(false);
            }
            else
            {
                _hintJP.SetActive(false);
                _hintEN.SetActive(false);
                _hintNoCoinJP.SetActive(false);
                _hintNoCoinEN.SetActive(true);
            }
        }
        else
        {
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                _hintJP.SetActive(true);
                _hintEN.SetActive(false);
                _hintNoCoinJP.SetActive(false);
                _hintNoCoinEN.SetActive(false);
            }
            else
            {
                _hintJP.SetActive(false);
                _hintEN.SetActive(true);
                _hintNoCoinJP.SetActive(false);
                _hintNoCoinEN.SetActive(false);
            }
        }

        _hintPopup.SetActive(true);
    }

    public void HideHintPopup()
    {
        _hintPopup.SetActive(false);
    }

    /// <summary>
    /// A normal call charges the current price, unlocks five more steps, saves the coin total and
    /// doubles the price, so level 1 costs 50, then 100, then 200. Without enough coins it flags a
    /// shop visit and adds the select scene instead. After a reset the charge is skipped and only
    /// the flag is cleared.
    /// </summary>
    public void ShowHint()
    {
        if (!_isReset)
        {
            int hintCoin = SingletonMonoBehaviour<MainManager>.Instance.HintCoin;
            if (UserData.Coin < hintCoin)
            {
                SingletonMonoBehaviour<MainManager>.Instance.IsGoToShop = true;
                SingletonMonoBehaviour<SceneNavigator>.Instance.AddScene("Select");
                return;
            }
            _hintPopup.SetActive(false);
            // Starting from -1, the first purchase makes this 4, unlocking steps 0 to 4; the next
            // purchase makes it 9.
            _currentHintStep += _hintStep;
            UserData.Coin -= hintCoin;
            UserData.Save();
            SingletonMonoBehaviour<MainManager>.Instance.HintCoin *= 2;
        }
        else
        {
            _isReset = false;
        }

        // This is still -1 after a reset with no purchase, so nothing is replayed.
        if (_currentHintStep > 0)
        {
            _isShowHint = true;
            _hintButton.isEnabled = false;
            float totalTime = 0;
            for (int i = 0; i < _listHintStep.Count; i++)
            {
                // The loop bound stops at the last stored step even when _currentHintStep is
                // larger.
                if (i > _passedHintStep && i <= _currentHintStep)
                {
                    List<TileObject> listHint = _listHintStep[i];
                    foreach (TileObject obj in listHint)
                    {
                        StartCoroutine(ShowHintByTile(obj, totalTime));
                    }

                    StartCoroutine(ShowHintByPlayer(_listMove[i], totalTime));

                    // Each revealed step starts 0.8 seconds after the one before: revealing steps
                    // 0 to 4 schedules them at 0, 0.8, 1.6, 2.4 and 3.2 seconds, and the button
                    // becomes available again at 4.0.
                    totalTime += 0.8f;
                }
            }

            StartCoroutine(activeHintButton(totalTime));
        }
    }

    /// <summary>
    /// Lights up one tile's hint once its step's delay has passed.
    /// </summary>
    IEnumerator ShowHintByTile(TileObject obj, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        obj.ShowHint(true);
    }

    /// <summary>
    /// Moves the hint player one step once the delay has passed. Steps are issued in order from
    /// where the last reveal stopped, so the hint block retraces the solution path; the direction
    /// checks follow the same order as in InitBoard.
    /// </summary>
    IEnumerator ShowHintByPlayer(string move, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        _hintPlayerController.gameObject.SetActive(true);
        if (move.Contains("left"))
        {
            _hintPlayerController.SetupGoLeft();
        }
        else if (move.Contains("right"))
        {
            _hintPlayerController.SetupGoRight();
        }
        else if (move.Contains("up"))
        {
            _hintPlayerController.SetupGoUp();
        }
        else if (move.Contains("down"))
        {
            _hintPlayerController.SetupGoDown();
        }
    }

    /// <summary>
    /// Polls each frame until every floor tile's local scale equals (TILE_SIZE, 0.192, TILE_SIZE),
    /// a comparison that Unity's Vector3 operators make with a tiny tolerance. Then, once per
    /// build, it starts both players and, after a reset, schedules the hint replay.
    /// </summary>
    void Update()
    {
        if (!_isFinishTileAnim)
        {
            foreach (TileObject tile in _listFloorTile)
            {
                if (tile.transform.localScale != new Vector3(Define.TILE_SIZE, 0.192f, Define.TILE_SIZE))
                {
                    // A single tile not yet at that scale ends this frame's check, and the loop
                    // runs again next frame.
                    return;
                }
            }
            _isFinishTileAnim = true;
            if (_isReset)
            {
                StartCoroutine(ShowHintForReset());
            }
            _playerController.StartGame();
            _hintPlayerController.StartGame();
        }
    }
}
