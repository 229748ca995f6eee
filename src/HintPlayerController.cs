/*
 * Plays a simplified copy of the player's roll for hints. A Setup call picks a pivot from the
 * extreme piece on the chosen side, picks an axis and sets the status to rotating; Update then
 * turns the object 90 degrees about that pivot at 400 degrees per second and marks it ready. It
 * does no board, goal or effect checks. InitPlayer resets the roll counter and saves the pose, and
 * StartGame only marks it ready.
 */
using System.Collections.Generic;
using UnityEngine;

public class HintPlayerController : MonoBehaviour
{
    [SerializeField]
    private List<Transform> pieces;

    /// <summary>
    /// Reuses PlayerController's status enum; Update acts only on playerStatusRotating.
    /// </summary>
    private PlayerController.PlayerStatusType playerStatus;
    private Vector3 rotatePoint;
    private Vector3 rotateAxis;
    private float cummulatedRotation;

    /// <summary>
    /// Degrees turned in the current roll; zero means no roll is under way, which makes
    /// RotateObject save a fresh starting pose.
    /// </summary>
    private float rotationDone = 0.0f;
    private Vector3 originalPosition;
    private Quaternion originalQuaternion;
    private float rotationSpeed = 400.0f;

    public void InitPlayer()
    {
        rotationDone = 0.0f;
        playerStatus = PlayerController.PlayerStatusType.playerStatusNone;
        originalPosition = transform.position;
        originalQuaternion = transform.rotation;
    } // InitPlayer

    // Use this for initialization
    void Start()
    {
        
    } // Start

    public void SetupGoLeft()
    {
        Debug.Log("left");
        // The pivot's z value does not matter, since the axis runs along z and every point on that
        // line gives the same turn; y 0.1 sets the pivot height.
        Vector3 lowestX = new Vector3(10000.0f, 0.1f, 10000.0f);
        foreach (var piece in pieces)
        {
            // The pivot takes the smallest piece x: pieces at x 2 and 3 give 2.
            if (piece.position.x < lowestX.x)
            {
                lowestX.x = piece.position.x;
            }
        }
        rotatePoint = lowestX;
        rotateAxis = Vector3.forward;
        playerStatus = PlayerController.PlayerStatusType.playerStatusRotating;
    } // SetupGoLeft

    public void SetupGoRight()
    {
        Debug.Log("right");
        Vector3 greatestX = new Vector3(-10000.0f, 0.1f, 10000.0f);
        foreach (var piece in pieces)
        {
            if (piece.position.x > greatestX.x)
            {
                greatestX.x = piece.position.x;
            }
        }
        rotatePoint = greatestX;
        rotateAxis = Vector3.back;
        playerStatus = PlayerController.PlayerStatusType.playerStatusRotating;
    } // SetupGoRight

    public void SetupGoUp()
    {
        Debug.Log("up");
        // Here the x value does not matter, because the axis runs along x.
        Vector3 greatestZ = new Vector3(10000.0f, 0.1f, -10000.0f);
        foreach (var piece in pieces)
        {
            if (piece.position.z > greatestZ.z)
            {
                greatestZ.z = piece.position.z;
            }
        }
        rotatePoint = greatestZ;
        rotateAxis = Vector3.right;
        playerStatus = PlayerController.PlayerStatusType.playerStatusRotating;
    } // SetupGoUp

    public void SetupGoDown()
    {
        Debug.Log("down");
        Vector3 lowestZ = new Vector3(10000.0f, 0.1f, 10000.0f);
        foreach (var piece in pieces)
        {
            if (piece.position.z < lowestZ.z)
            {
                lowestZ.z = piece.position.z;
            }
        }
        rotatePoint = lowestZ;
        rotateAxis = Vector3.left;
        playerStatus = PlayerController.PlayerStatusType.playerStatusRotating;
    } // SetupGoDown

    // Update is called once per frame
    void Update()
    {
        if (playerStatus == PlayerController.PlayerStatusType.playerStatusRotating)
        {
            if (RotateObject(rotatePoint, rotateAxis, 90.0f, rotationSpeed * Time.deltaTime))
            {
                playerStatus = PlayerController.PlayerStatusType.playerStatusReady;
            }
        }
    } // Update

    private bool RotateObject(Vector3 point, Vector3 axis, float rotateAmount, float step)
    {
        // Saving the pose only when a roll starts lets every frame rebuild from it, so rounding
        // errors do not build up across frames.
        if (rotationDone == 0.0f)
        {
            originalPosition = transform.position;
            originalQuaternion = transform.rotation;
        }

        // At 400 degrees per second and 0.1 second frames the total goes 40, 80, then 120, which
        // is clamped to 90 and ends the roll.
        rotationDone += step;
        // The clamp works for either sign, so a negative amount with a negative step also stops
        // exactly on its target.
        if ((rotationDone > rotateAmount && rotateAmount > 0.0f) || (rotationDone < rotateAmount && rotateAmount < 0.0f))
        {
            rotationDone = rotateAmount;
        }

        transform.position = originalPosition;
        transform.rotation = originalQuaternion;

        transform.RotateAround(point, axis, rotationDone);

        // Exact equality holds because the clamp assigned rotateAmount itself; resetting to zero
        // readies the next roll.
        if (rotationDone == rotateAmount)
        {
            rotationDone = 0.0f;
            return true;
        }
        return false;
    }

    public void StartGame()
    {
        playerStatus = PlayerController.PlayerStatusType.playerStatusReady;
    } // StartGame

} // Class definition
