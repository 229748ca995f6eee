/*
 * Keeps the player's pieces in view by panning the camera across the map. Whenever the piece list
 * is empty, Update refills it from the transforms under the player, drops the tagged player and
 * jelly parts, recenters on GameController.CenterMap, and checks whether any floor tile vertex
 * falls outside the viewport. Camera movement switches on only in that case. While movement is on,
 * each frame measures the pieces' viewport bounds, starts a pan along world X or Z when they cross
 * an edge margin, and stops that pan once their center comes back past the fix margin. ResetPieces
 * clears the list and the pan flags, so the next Update rebuilds everything.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform player;
    /// <summary>
    /// Holds the transforms under the player, minus those with the excluded tags. When this list is
    /// empty, Update rebuilds it, so if every child is filtered out the rebuild repeats each frame.
    /// </summary>
    List<Transform> pieces = new List<Transform>();

    public Transform _centerObject;
    public Transform map;
    public GameController _gameController;

    /// <summary>
    /// `new` hides the inherited MonoBehaviour camera member with this cached Camera component.
    /// </summary>
    private new Camera camera;
    public float cameraSpeed = 10.0f;
    /// <summary>
    /// Pan state for each axis. At most one of left/right and one of top/bottom is set, and a
    /// direction stays on until the center check at the end of Update clears it.
    /// </summary>
    bool movingLeft;
    bool movingRight;
    bool movingTop;
    bool movingBottom;

    /// <summary>
    /// This is the viewport fraction at each edge that starts a pan; with 0.1, a piece left of x =
    /// 0.1 starts a left pan.
    /// </summary>
    public float windowMarginX = 0.1f;
    public float windowMarginY = 0.1f;

    /// <summary>
    /// This is the viewport fraction the pieces' center must pass to stop a pan; with 0.35, a right
    /// pan stops once the center drops below 0.65.
    /// </summary>
    public float windowMarginFixX = 0.35f;
    public float windowMarginFixY = 0.35f;

    /// <summary>
    /// Stays false until the map is found to overflow the view, and no code in this class sets it
    /// back to false.
    /// </summary>
    private bool _isCanMoveCamera = false;
    private Transform _transform = null;

    // Use this for initialization
    void Start()
    {
        camera = GetComponent<Camera>();
        _transform = transform;
    }

    /// <summary>
    /// Clearing the pieces makes the next Update rebuild the list and rerun the centering step. The
    /// movement-enabled flag is left as it is.
    /// </summary>
    public void ResetPieces()
    {
        movingLeft = false;
        movingRight = false;
        movingTop = false;
        movingBottom = false;

        pieces.Clear();
    }

    void Update()
    {
        if(pieces.Count == 0)
        {
            // GetComponentsInChildren returns the player transform itself as well as every
            // descendant.
            pieces = new List<Transform>(player.GetComponentsInChildren<Transform>());
            // Removals are gathered first, because a List cannot be changed while foreach is
            // enumerating it.
            List<Transform> removeList = new List<Transform>();
            foreach (var item in pieces)
            {
                if (item.gameObject.CompareTag("Player")
                    || item.gameObject.CompareTag("JellyCube")
                    || item.gameObject.CompareTag("JellyCubeChild")
                    || item.gameObject.CompareTag("JellyCubeCollide"))
                {
                    removeList.Add(item);
                }
            }

            foreach(var item in removeList)
            {
                pieces.Remove(item);
            }

            // マップとターゲットオブジェクトを結えた場合にカメラを移動を開始
            Vector3 centerPosGap = _gameController.CenterMap - _centerObject.position;
            // Centering and the overflow check run only when the center object is away from the
            // map center. If it already sits there, both steps are skipped.
            if (centerPosGap != Vector3.zero)
            {
                // Moves the center object onto the map center. It then sets the camera's local Z
                // to its world Z minus the gap's Z, and moves its local X left by 0.1 per row, so
                // 8 rows move it 0.8.
                _centerObject.transform.position += centerPosGap;
                _transform.SetLocalPositionZ(_transform.position.z - centerPosGap.z);
                _transform.SetLocalPositionX(_transform.localPosition.x - (_gameController.RowCount * 0.1f));

                if(_gameController.IsTutorial)
                {
                    // In tutorial mode, the center object is also raised by 1.6 in local Y.
                    _centerObject.SetLocalPositionY(_centerObject.transform.localPosition.y + 1.6f);
                }

                // Xの±がMaxになるまでを取る
                List<Transform> mapTransforms = new List<Transform>(map.GetComponentsInChildren<Transform>());
                List<Vector3> mapFloorPosList = new List<Vector3>();
                foreach (var item in mapTransforms)
                {
                    if (item.gameObject.CompareTag("FloorTile"))
                    {
                        // The mesh's local vertices are offset only by the tile's world position,
                        // so tile rotation and scale are not applied.
                        var mesh = item.GetComponent<MeshFilter>().mesh;
                        var vertices = mesh.vertices;
                        for (int i = 0; i < vertices.Length; ++i)
                        {
                            var worldPos = item.transform.position + vertices[i];
                            mapFloorPosList.Add(worldPos);
                        }
                    }
                }
                foreach (var pos in mapFloorPosList)
                {
                    // Any viewport point outside 0..1 on X or Y, or with negative Z (behind the
                    // camera), marks the map as larger than the view.
                    var p = camera.WorldToViewportPoint(pos);
                    if (p.x < 0
                    || p.x > 1
                    || p.y < 0
                    || p.y > 1
                    || p.z < 0)
                    {
                        _isCanMoveCamera = true;
                    }
                }
            }
        }

        if (_isCanMoveCamera)
        {
            // These are sentinel extremes that the first piece overwrites.
            float maxY = -100000;
            float minY = 100000;
            float minX = 1000000;
            float maxX = -100000;
            foreach (var item in pieces)
            {
                // Converting to Vector2 drops the viewport depth, so only x and y are compared.
                Vector2 viewPos = camera.WorldToViewportPoint(item.position);
                maxY = Mathf.Max(maxY, viewPos.y);
                minY = Mathf.Min(minY, viewPos.y);

                maxX = Mathf.Max(maxX, viewPos.x);
                minX = Mathf.Min(minX, viewPos.x);
            }
            // Midpoint of the pieces' bounding box in viewport space, used only to decide when a
            // pan stops.
            float centerY = (maxY + minY) / 2.0f;
            float centerX = (minX + maxX) / 2.0f;

            // A new horizontal pan is chosen only while none is running, and the left margin is
            // checked first.
            if (!movingLeft && !movingRight)
            {
                if (minX < windowMarginX)
                {
                    movingLeft = true;
                    movingRight = false;
                }
                else if (maxX > 1 - windowMarginX)
                {
                    movingLeft = false;
                    movingRight = true;
                }
            }

            if (!movingTop && !movingBottom)
            {
                // A viewport y below the margin pans toward negative world Z (movingBottom), and
                // one above it pans toward positive Z. The camera moves on Z, not Y.
                if (minY < windowMarginY)
                {
                    movingBottom = true;
                    movingTop = false;
                }
                else if (maxY > 1 - windowMarginY)
                {
                    movingBottom = false;
                    movingTop = true;
                }
            }
            if (movingLeft)
            {
                // Moving toward a point 10000 units away gives a constant step of cameraSpeed *
                // deltaTime; at speed 10 and 60 FPS, that is about 0.167 units per frame.
                _transform.position = Vector3.MoveTowards(_transform.position
                    , new Vector3(_transform.position.x - 10000f, _transform.position.y, _transform.position.z)
                    , cameraSpeed * Time.deltaTime);
            }
            else if (movingRight)
            {
                _transform.position = Vector3.MoveTowards(_transform.position
                    , new Vector3(_transform.position.x + 10000f, _transform.position.y, _transform.position.z)
                    , cameraSpeed * Time.deltaTime);
            }
            if (movingBottom)
            {
                _transform.position = Vector3.MoveTowards(_transform.position
                    , new Vector3(_transform.position.x, _transform.position.y, _transform.position.z - 10000f)
                    , cameraSpeed * Time.deltaTime);
            }
            else if (movingTop)
            {
                _transform.position = Vector3.MoveTowards(_transform.position
                    , new Vector3(_transform.position.x, _transform.position.y, _transform.position.z + 10000f)
                    , cameraSpeed * Time.deltaTime);
            }
            // The stop checks come after the move, so every pan takes at least one step. A left
            // pan stops once centerX rises above windowMarginFixX.
            if (movingRight && centerX < 1 - windowMarginFixX)
            {
                movingRight = false;
            }
            if (movingLeft && centerX > windowMarginFixX)
            {
                movingLeft = false;
            }
            if (movingTop && centerY < 1 - windowMarginFixY)
            {
                movingTop = false;
            }
            if (movingBottom && centerY > windowMarginFixY)
            {
                movingBottom = false;
            }
        }
    }
}
