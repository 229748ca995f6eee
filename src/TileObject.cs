/*
 * Board tile that colours itself from MainManager's colour index and grows into place. Start
 * records its spot, drops it one unit and shrinks it to zero. Update then waits a delay based on
 * distance from the origin before moving scale and position toward their targets. It can also show
 * a hint group and spawn jelly water as a child.
 */
using UnityEngine;

public class TileObject : MonoBehaviour 
{
	[SerializeField]
	private Material _floorMat;

	[SerializeField]
	private Material _goalMat;

	[SerializeField]
	private Material _playerMat;

	[SerializeField]
	private JellyWaterObject _waterPrefab;

	[SerializeField]
	private SpriteRenderer _leftTexture;

	[SerializeField]
	private SpriteRenderer _rightTexture;

	[SerializeField]
	private SpriteRenderer _frontTexture;

	[SerializeField]
	private SpriteRenderer _backTexture;

	[SerializeField]
	private SpriteRenderer _botTexture;

	[SerializeField]
	private SpriteRenderer _topTexture;

	[SerializeField]
	private GameObject _hintGroup;

	private Vector3 destination;
	private Vector3 finalScale;
	/// <summary>
	/// Units per second for both the scale and position steps in Update.
	/// </summary>
	private float speed = 3;
	private float delayedAnimation;
	/// <summary>
	/// This is the delay per unit of |x|+|z|, so a tile at (2,0,3) waits 5 × 0.03 = 0.15 s. The
	/// result is a wave spreading out from the centre.
	/// </summary>
	private float delayedAnimationByUnit = 0.03f;
	private float acumulatedTime;
	private TileModel _objModel;

	[HideInInspector]
	public bool IsShowHint;

	public TileModel ObjModel {
		get {
			return _objModel;
		}
		set {
			_objModel = value;
		}
	}

	private Transform _transform;

	void Start()
	{
		_transform = this.transform;
		finalScale = new Vector3 (Define.TILE_SIZE, 0.192f, Define.TILE_SIZE);
		destination = this.transform.position;
		_transform.position+= new Vector3(0f,-1f,0f);
		_transform.localScale = new Vector3(0,0,0);
		delayedAnimation = (Mathf.Abs (_transform.position.x) + Mathf.Abs (_transform.position.z)) * delayedAnimationByUnit;
	}

	/// <summary>
	/// ObjModel must be set first. Player tiles take the player material, while goal and other
	/// tiles get their colour sets with side faces at alpha 0.2.
	/// </summary>
	public void InitTileObject()
	{
		Color topColor = Define.TILE_COLOR_TOP[SingletonMonoBehaviour<MainManager>.Instance.ColorIndex];
		Color botColor = Define.TILE_COLOR_BOT[SingletonMonoBehaviour<MainManager>.Instance.ColorIndex];
		botColor.a = 0.2f;

		Color goalTopColor = Define.TILE_GOAL_COLOR_TOP[SingletonMonoBehaviour<MainManager>.Instance.ColorIndex];
		Color goalBotColor = Define.TILE_GOAL_COLOR_BOT[SingletonMonoBehaviour<MainManager>.Instance.ColorIndex];
		goalBotColor.a = 0.2f;

		if (_objModel.ModelType == TileModel.TileType.TileTypePlayer) {
			this.GetComponent<Renderer>().material = _playerMat;
		} else if (_objModel.ModelType == TileModel.TileType.TileTypeGoal) {
			_leftTexture.color = goalBotColor;
			_rightTexture.color = goalBotColor;
			_frontTexture.color = goalBotColor;
			_backTexture.color = goalBotColor;
			_botTexture.color = goalBotColor;
			_topTexture.color = goalTopColor;
		} else {
			_leftTexture.color = botColor;
			_rightTexture.color = botColor;
			_frontTexture.color = botColor;
			_backTexture.color = botColor;
			_botTexture.color = botColor;
			_topTexture.color = topColor;
		}
	}

	void Update()
	{
		if (acumulatedTime < delayedAnimation) 
		{
			acumulatedTime+= Time.deltaTime;
		} else if (_transform.localScale != finalScale) {
			float step = this.speed * Time.deltaTime;
			_transform.localScale = Vector3.MoveTowards(_transform.localScale, finalScale, step);
			_transform.position = Vector3.MoveTowards(_transform.position, destination, step);
		}
	}

	public void ShowHint(bool isShow)
	{
		IsShowHint = isShow;
		_hintGroup.SetActive (isShow);
	}

	public void AddJellyWater()
	{
		Instantiate(_waterPrefab, _transform);
	}
}
