/*
 * Moves the player block by rolling it 90 degrees over one bottom edge, driven by drags from
 * FallThroughCatcher or by the arrow keys. playerStatus is a small state machine: a Setup method
 * picks the pivot and axis and sets Rotating; when the quarter turn ends, Update either rolls the
 * block back if any cell left the floor, ends the level if all goal tiles are covered, or returns
 * to Ready. InitPlayer must collect the cells and floor tiles, and Update must have found the
 * JellyController, before StartGame enables input.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    // Custom Enums
    [HideInInspector]
    public enum PlayerStatusType
    {
        playerStatusNone,
        playerStatusRotating,
        /// <summary>
        /// The rollback state, turning the block -90 degrees back onto the board.
        /// </summary>
        playerStatusRotationError,
        playerStatusReady,
        playerStatusGoalReached,
        playerStatusEnd
    }; // PlayerStatusType

    /// <summary>
    /// Parent of the floor; every TileObject under it is a tile the block may rest on.
    /// </summary>
    public Transform map;

    public GoalFlareController _goalFlareController;
    public GameController _gameController;

    [HideInInspector]
    public PlayerStatusType playerStatus;
    private Vector3 rotatePoint;
    private Vector3 rotateAxis;

    private float cummulatedRotation;
    /// <summary>
    /// Direction of the current roll, passed to the JellyController; reversed when a roll is
    /// undone.
    /// </summary>
    private JellyController.RotateType _currentRotateType;

    /// <summary>
    /// Found lazily in Update; the Setup methods do nothing while it is null.
    /// </summary>
    private JellyController _jellyController;

    private Color normalColor = Color.white;
    private Color dieColor = Color.red;

    /// <summary>
    /// Child transforms that mark the block's cells, compared with tile positions after each roll.
    /// </summary>
    private List<Transform> pieces = new List<Transform>();
    /// <summary>
    /// Degrees per second: 300 gives a 0.3 second roll, and 450 a 0.2 second rollback.
    /// </summary>
    private float rotationSpeed = 300.0f;
    private float rotationSpeedError = 450.0f;
    private float endAnimationSpeed = 15.0f;

    private List<TileObject> _floorTiles = new List<TileObject>();

    /// <summary>
    /// Degrees turned so far in the current roll; zero means none is under way.
    /// </summary>
    private float rotationDone = 0.0f;
    private Vector3 originalPosition;
    private Quaternion originalQuaternion;

    /// <summary>
    /// Set by a press and cleared after one move, so each press rolls the block at most once.
    /// </summary>
    private bool isPressing = false;

    public void InitPlayer()
    {
        _floorTiles.Clear();

        rotationDone = 0.0f;
        playerStatus = PlayerStatusType.playerStatusNone;
        originalPosition = transform.position;
        originalQuaternion = transform.rotation;
        rotatePoint = Vector3.zero;
        rotateAxis = Vector3.zero;

        pieces.Clear();
        // GetComponentsInChildren also returns this object's own transform; the tag filter below
        // drops any Player or jelly-tagged transforms, so only cell markers remain.
        pieces = new List<Transform>(GetComponentsInChildren<Transform>());
        List<Transform> toRemove = new List<Transform>();
        foreach (var piece in pieces)
        {
            if (piece.gameObject.CompareTag("Player") || 
                piece.gameObject.CompareTag("JellyCube") ||
                piece.gameObject.CompareTag("JellyCubeChild") || 
                piece.gameObject.CompareTag("JellyCubeCollide")) 
            {
                toRemove.Add(piece);
            }
        }
        foreach (var one in toRemove)
        {
            pieces.Remove(one);
        }
        // A snapshot of the floor; tiles added later are not checked until InitPlayer runs again.
        _floorTiles = new List<TileObject>(map.GetComponentsInChildren<TileObject>());

        ChangeColors(normalColor);
    } // InitPlayer

	// Use this for initialization
	void Start()
    {
    } // Start

    void OnPressEnd()
    {
        isPressing = false;
    } // OnPressEnd

    void OnPressStart()
    {
        isPressing = true;
    } // OnPressStart

    void OnDrag(Vector2 delta)
    {
        // Drags count only while the block is ready, a press is active and the tutorial is not
        // running.
        if (playerStatus != PlayerStatusType.playerStatusReady)
            return;
        else if (!isPressing)
            return;
        else if (_gameController.IsTutorial)
            return;

        Debug.Log(delta + " " + Time.deltaTime);
        
        // The larger component picks the axis and must pass 10: a delta of (-14, 6) rolls left,
        // while (3, 8) does nothing and leaves the press open for a later drag.
        bool isHorizontal = Mathf.Abs(delta.x) > Mathf.Abs(delta.y);
        if (isHorizontal)
        {
            if (delta.x < -10.0f)
            {
                SetupGoLeft();
                // Ending the press here stops the rest of the same drag from starting more rolls.
                OnPressEnd();
            }
            else if (delta.x > 10.0f)
            {
                SetupGoRight();
                OnPressEnd();
            }
        }
        else
        {   
            if (delta.y < -10.0f)
            {
                SetupGoDown();
                OnPressEnd();
            }
            else if (delta.y > 10.0f)
            {
                SetupGoUp();
                OnPressEnd();
            }
        }


		
    } // OnDrag

    public void SetupGoLeft()
    {
        if (_jellyController == null)
        {
            return;
        }

        Debug.Log("left");
        // The pivot sits half a unit past the leftmost cell centre, on its outer bottom edge at
        // height 0.1: cells at x 2 and 3 give 1.5. The z value does not matter, because the axis
        // runs along z.
        Vector3 lowestX = new Vector3(10000.0f, 0.1f, 10000.0f);
        foreach (var piece in pieces)
        {
            if (piece.position.x < lowestX.x)
            {
                lowestX.x = piece.position.x;
            }
        }

        lowestX.x -= 0.5f;

        rotatePoint = lowestX;
        rotateAxis = Vector3.forward;
        playerStatus = PlayerStatusType.playerStatusRotating;

        _currentRotateType = JellyController.RotateType.RotateTypeLeft;
        // The jelly plays its jump and is told which way the block rolls.
        _jellyController.PlayJumpEffect();
        _jellyController.ActiveBones(_currentRotateType, false);
    } // SetupGoLeft

    public void SetupGoRight()
    {
        if(_jellyController == null)
        {
            return;
        }

        Debug.Log("right");
        // Mirror of the left case: a rightmost cell at x 3 gives a pivot at 3.5.
        Vector3 greatestX = new Vector3(-10000.0f, 0.1f, 10000.0f);
        foreach (var piece in pieces)
        {
            if (piece.position.x > greatestX.x)
            {
                greatestX.x = piece.position.x;
            }
        }
        greatestX.x += 0.5f;

        rotatePoint = greatestX;
        rotateAxis = Vector3.back;
        playerStatus = PlayerStatusType.playerStatusRotating;
		
        _currentRotateType = JellyController.RotateType.RotateTypeRight;
        _jellyController.PlayJumpEffect();
        _jellyController.ActiveBones(_currentRotateType, false);
    } // SetupGoRight

    public void SetupGoUp()
    {
        if (_jellyController == null)
        {
            return;
        }

        Debug.Log("up");
        // The pivot is half a unit beyond the greatest cell z; x does not matter, as the axis runs
        // along x.
        Vector3 greatestZ = new Vector3(10000.0f, 0.1f, -10000.0f);
        foreach (var piece in pieces)
        {
            if (piece.position.z > greatestZ.z)
            {
                greatestZ.z = piece.position.z;
            }
        }
        greatestZ.z += 0.5f;

        rotatePoint = greatestZ;
        rotateAxis = Vector3.right;
        playerStatus = PlayerStatusType.playerStatusRotating;
		
        _currentRotateType = JellyController.RotateType.RotateTypeUp;
        _jellyController.PlayJumpEffect();
        _jellyController.ActiveBones(_currentRotateType, false);
    } // SetupGoUp

    public void SetupGoDown()
    {
        if (_jellyController == null)
        {
            return;
        }

        Debug.Log("down");
        // The pivot is half a unit before the smallest cell z: cells at z 0 and 1 give -0.5.
        Vector3 lowestZ = new Vector3(10000.0f, 0.1f, 10000.0f);
        foreach (var piece in pieces)
        {
            if (piece.position.z < lowestZ.z)
            {
                lowestZ.z = piece.position.z;
            }
        }

        lowestZ.z -= 0.5f;

        rotatePoint = lowestZ;
        rotateAxis = Vector3.left;
        playerStatus = PlayerStatusType.playerStatusRotating;
		
        _currentRotateType = JellyController.RotateType.RotateTypeDown;
        _jellyController.PlayJumpEffect();
        _jellyController.ActiveBones(_currentRotateType, false);
    } // SetupGoDown

    private void ChangeColors(Color color)
    {
    } // ChangeColors

	// Update is called once per frame
	void Update()
    {
        // Looked up every frame until a JellyController child exists.
        if (_jellyController == null)
        {
            _jellyController = GetComponentInChildren<JellyController>();
        }

        if (playerStatus == PlayerStatusType.playerStatusRotating)
        {
            if (RotateObject(rotatePoint, rotateAxis, 90.0f, rotationSpeed * Time.deltaTime))
            {
                // A landing is out of bounds if any cell has no tile under it; it is checked
                // before the goal, so an off-board landing never wins.
                if (IsOutOfLimits())
                {
                    // The direction is flipped so the jelly bones match the rollback, which
                    // retraces the same pivot and axis.
                    if (_currentRotateType == JellyController.RotateType.RotateTypeLeft)
                    {
                        _currentRotateType = JellyController.RotateType.RotateTypeRight;
                    }
                    else if (_currentRotateType == JellyController.RotateType.RotateTypeRight)
                    {
                        _currentRotateType = JellyController.RotateType.RotateTypeLeft;
                    }
                    else if (_currentRotateType == JellyController.RotateType.RotateTypeUp)
                    {
                        _currentRotateType = JellyController.RotateType.RotateTypeDown;
                    }
                    else if (_currentRotateType == JellyController.RotateType.RotateTypeDown)
                    {
                        _currentRotateType = JellyController.RotateType.RotateTypeUp;
                    }

                    _jellyController.ActiveBones(_currentRotateType, false);

                    playerStatus = PlayerStatusType.playerStatusRotationError;
                    ChangeColors(dieColor);
                } // If
                else if (IsGoal())
                {
                    playerStatus = PlayerStatusType.playerStatusGoalReached;
                } // If - else
                else
                {
                    playerStatus = PlayerStatusType.playerStatusReady;
                    _jellyController.PlayCollideEffect();
                } // If - else
            } // If
        }
        else if (playerStatus == PlayerStatusType.playerStatusRotationError)
        {
            // rotationDone was reset when the roll ended, so RotateObject saves the landed pose,
            // and a -90 turn with a negative step returns the block to where it started.
            if (RotateObject(rotatePoint, rotateAxis, -90.0f, -rotationSpeedError * Time.deltaTime))
            {
                playerStatus = PlayerStatusType.playerStatusReady;
                ChangeColors(normalColor);
            }
        }
        else if (playerStatus == PlayerStatusType.playerStatusGoalReached)
        {
            // EndAnimation completes on its first call, so the goal state lasts one frame before
            // the flare starts.
            if (EndAnimation(endAnimationSpeed * Time.deltaTime))
            {
                playerStatus = PlayerStatusType.playerStatusEnd;
                _goalFlareController.EndGame();
            } // If
        } // If - Else If
        else if (playerStatus != PlayerStatusType.playerStatusReady || _gameController.IsTutorial)
        {
            // Keys, like drags, count only while the block is ready and the tutorial is not running.
        } // Else If
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            SetupGoLeft();
        } // If
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            SetupGoRight();
        } // Else If
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            SetupGoUp();
        } // Else If
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            SetupGoDown();
        } // Else If
    } // Update

    /// <summary>
    /// Tiles and cells are compared on x and z rounded to tenths, away from zero: 2.9999 and 3.0001
    /// both become 30. Each matched tile gets AddJellyWater as the scan goes, so on an off-board
    /// landing the cells matched before the first missing one are already marked.
    /// </summary>
    private bool IsOutOfLimits()
    {
        foreach (var piece in pieces)
        {
            bool isExists = false;
            foreach (var tile in _floorTiles)
            {
                if (System.Math.Round(tile.transform.position.x * 10.0f, System.MidpointRounding.AwayFromZero) == System.Math.Round(piece.position.x * 10.0f, System.MidpointRounding.AwayFromZero))
                {
                    if (System.Math.Round(tile.transform.position.z * 10.0f, System.MidpointRounding.AwayFromZero) == System.Math.Round(piece.position.z * 10.0f, System.MidpointRounding.AwayFromZero))
                    {
                        tile.AddJellyWater();
                        isExists = true;
                        break;
                    } // If
                } // If
            } // For
            if (!isExists)
            {
                return true;
            }
        } // For
        return false;
    } // IsOutOfLimits

    private bool IsGoal()
    {
        // Counts the goal tiles on the whole board.
        int totalGoalTiles = 0;
        foreach (var tile in _floorTiles)
        {
            if (tile.ObjModel.ModelType == TileModel.TileType.TileTypeGoal)
            {
                ++totalGoalTiles;
            }
        }

        int goalCellCount = 0;
        int bottomCellCount = 0;
        foreach (var piece in pieces)
        {
            // Only cells whose height rounds to 1 are counted.
            if (Mathf.Round(piece.position.y) == 1.0f)
            {
                ++bottomCellCount;
                foreach (var tile in _floorTiles)
                {
                    if (System.Math.Round(tile.transform.position.x * 10.0f, System.MidpointRounding.AwayFromZero) == System.Math.Round(piece.position.x * 10.0f, System.MidpointRounding.AwayFromZero))
                    {
                        if (System.Math.Round(tile.transform.position.z * 10.0f, System.MidpointRounding.AwayFromZero) == System.Math.Round(piece.position.z * 10.0f, System.MidpointRounding.AwayFromZero))
                        {
                            if (tile.ObjModel.ModelType == TileModel.TileType.TileTypeGoal)
                            {
                                goalCellCount++;
                                break;
                            } // If
                        } // If
                    } // If
                } // For
            } // If
        } // For

        // The block wins when every counted cell is on a goal and there are as many counted cells
        // as goal tiles. With two goal tiles, a block covering both with two counted cells wins,
        // while a block standing on one goal gives 1 of 2 and does not. A board with no goal tiles
        // and no counted cells also passes.
        if (goalCellCount == bottomCellCount && bottomCellCount == totalGoalTiles)
        {
            return true;
        } // If

        return false;
    } // IsGoal

    /// <summary>
    /// Returns the TileAddress under each cell whose height rounds to 1, in the order of the cell
    /// list; a cell with no tile adds nothing.
    /// </summary>
    public List<Vector3> GetReachedTiles()
    {
        List<Vector3> result = new List<Vector3>();
        foreach (var piece in pieces)
        {
            if (Mathf.Round(piece.position.y) == 1.0f)
            {
                foreach (var tile in _floorTiles)
                {
                    if (System.Math.Round(tile.transform.position.x * 10.0f, System.MidpointRounding.AwayFromZero) == System.Math.Round(piece.position.x * 10.0f, System.MidpointRounding.AwayFromZero))
                    {
                        if (System.Math.Round(tile.transform.position.z * 10.0f, System.MidpointRounding.AwayFromZero) == System.Math.Round(piece.position.z * 10.0f, System.MidpointRounding.AwayFromZero))
                        {
                            result.Add(tile.ObjModel.TileAddress);
                            break;
                        } // If
                    } // If
                } // For
            } // If
        } // For
        return result; 
    } // GetReachedTiles

    /// <summary>
    /// Same scheme as the hint player: each frame resets to the saved pose and applies the clamped
    /// total, so the roll ends exactly on rotateAmount. A light vibration marks each completed
    /// turn, rollbacks included.
    /// </summary>
    private bool RotateObject(Vector3 point, Vector3 axis, float rotateAmount, float step)
    {
        if (rotationDone == 0.0f)
        {
            originalPosition = transform.position;
            originalQuaternion = transform.rotation;
        }

        rotationDone += step;
        if ((rotationDone > rotateAmount && rotateAmount > 0.0f) || (rotationDone < rotateAmount && rotateAmount < 0.0f))
        {
            rotationDone = rotateAmount;
        }

        transform.position = originalPosition;
        transform.rotation = originalQuaternion;

        transform.RotateAround(point, axis, rotationDone);

        if (rotationDone == rotateAmount)
        {
            rotationDone = 0.0f;

            CustomVibration.Do(EVibrationType.VibrateSuperLight_Peek, false);
            return true;
        }
        return false;
    } // RotateObject

    /// <summary>
    /// Ignores step, ends the level through GameManager at once and reports the animation as done.
    /// </summary>
    private bool EndAnimation(float step)
    {
        SingletonMonoBehaviour<GameManager>.Instance.End(true);
        return true;
    }
    
    public void StartGame()
    {
        // Needs _jellyController to be set already, so at least one Update must have run.
        _jellyController.ActiveBones(JellyController.RotateType.RotateTypeAll, true);
        
        playerStatus = PlayerStatusType.playerStatusReady;

        SingletonMonoBehaviour<GameManager>.Instance.Begin();

        // Each call adds one more handler to each FallThroughCatcher event.
        SingletonMonoBehaviour<FallThroughCatcher>.Instance.onDrag += OnDrag;
        SingletonMonoBehaviour<FallThroughCatcher>.Instance.onPressStart += OnPressStart;
        SingletonMonoBehaviour<FallThroughCatcher>.Instance.onPressEnd += OnPressEnd;
    } // StartGame

} // Class definition
