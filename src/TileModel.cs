/*
 * Holds one tile's kind and its address as a Vector3; the TileType values are separate bits, so
 * several kinds can be joined with bitwise OR.
 */
using UnityEngine;

public class TileModel {

    public enum TileType {
        TileTypeNone = 0,
        TileTypeFloor = 1 << 0,
        TileTypeGoal = 1 << 1,
        TileTypePlayer = 1 << 2,
    }

    private TileType _modelType;
    public TileType ModelType {
        get {
            return _modelType;
        }

        set {
            _modelType = value;
        }
    }

    private Vector3 _tileAddress;
    public Vector3 TileAddress {
        get {
            return _tileAddress;
        }

        set {
            _tileAddress = value;
        }
    }
}
