/*
 * Registers the single instance as UICamera's fall-through object, so touch and click events not
 * caught by other UI reach these receiver methods. Each receiver forwards its event to a matching
 * public event, and press, drag and pinch state is kept along the way. When two or more touches
 * are down, a drag is reported as a pinch ratio instead of a delta. A pinch ends when a release
 * leaves fewer than two touches.
 */
using UnityEngine;
using System;

/// <summary>
/// 全てのタッチ・クリック入力を処理します
/// </summary>
public class FallThroughCatcher : SingletonMonoBehaviour<FallThroughCatcher> {
	bool _isPinching; // ピンチ中ならtrue
	bool _isDragging; // ドラッグ中ならtrue
	bool _isPressing; // プレス中ならtrue

	float _initialDistanceOfPinch; // ピンチ開始時の距離

	#region Properties
	public bool IsPinching {
		get{ return _isPinching; }
	}
	public bool IsDragging {
		get{ return _isDragging; }
	}
	public bool IsPressing {
		get{ return _isPressing; }
	}
	#endregion

	#region Events
	/// <summary>
	/// Each event starts with an empty handler, so raising it never needs a null check.
	/// </summary>
	public event Action<bool> onPress = (_ => {});
	public event Action onPressStart = (() => {});
	public event Action onPressEnd = (() => {});
	public event Action<bool> onSelect = (_ => {});
	public event Action onClick = (() => {});
	public event Action onDoubleClick = (() => {});
	public event Action onDragStart = (() => {});
	public event Action onDragEnd = (() => {});
	public event Action<Vector2> onDrag = (_ => {});
	public event Action<GameObject> onDragOver = (_ => {});
	public event Action<GameObject> onDragOut = (_ => {});
	public event Action<float> onPinch = (_ => {});
	public event Action onPinchStart = (() => {});
	public event Action onPinchEnd = (() => {});
	public event Action<bool> onHover = (_ => {});
	public event Action<float> onScroll = (_ => {});
	public event Action<KeyCode> onKey = (_ => {});
	public event Action<GameObject> onDrop = (_ => {});
	public event Action<string> onInput = (_ => {});
	public event Action<bool> onTooltip = (_ => {});
	public event Action onSubmit = (() => {});    
	#endregion

	#region MonoBehaviour functions
	void Awake(){
		// A duplicate instance destroys its own GameObject before claiming fall-through, so only
		// the singleton receives input.
		if (this != SingletonMonoBehaviour<FallThroughCatcher>.Instance) {
			Destroy (gameObject);
			return;
		}

		UICamera.fallThrough = gameObject;
	}
	#endregion

	#region Receiver functions
	void OnPress (bool pressed){
		_isPressing = pressed;

		onPress(pressed);

		if (pressed) onPressStart();
		else {
			onPressEnd();

			// タッチの数が2未満なら、強制的にピンチを終了させます
			if (_isPinching && UICamera.touchCount < 2) {
				_isPinching = false;
				onPinchEnd();
			}
		}
	}
	void OnSelect(bool selected){
		onSelect(selected);
	}
	void OnClick(){
		onClick();
	}
	void OnDoubleClick(){
		onDoubleClick();
	}
	void OnDragStart(){
		onDragStart();
	}
	void OnDragEnd(){
		// Clearing the flag makes the next drag skip its first delta again.
		_isDragging = false;

		onDragEnd();
	}
	void OnDragOver(GameObject draggedObject){
		onDragOver(draggedObject);
	}
	void OnDragOut(GameObject draggedObject){
		onDragOut(draggedObject);
	}
	void OnDrag(Vector2 delta){
		// The first drag callback only sets the flag and forwards nothing, so onDrag starts on the
		// second call.
		if (!_isDragging) {
			_isDragging = true;
			return;
		}

		if (UICamera.touchCount >= 2) OnPinch();
		else onDrag(delta);
	}
	void OnPinch(){
		var touch0 = UICamera.GetTouch (0);
		var touch1 = UICamera.GetTouch (1);

		if (!_isPinching) {
			_isPinching = true;

			// The starting distance is the base for the ratio: touches 100 px apart that move to
			// 150 px give onPinch a ratio of 1.5.
			_initialDistanceOfPinch = Vector2.Distance (touch0.pos, touch1.pos);
			onPinchStart();
		}

		var currentDistance = Vector2.Distance (touch0.pos, touch1.pos);
		var ratio = currentDistance / _initialDistanceOfPinch;

		onPinch(ratio);
	}
	void OnHover(bool isOver){
		onHover(isOver);
	}
	void OnScroll(float delta){
		onScroll(delta);
	}
	void OnKey(KeyCode key){
		onKey(key);
	}   
	void OnDrop(GameObject go){
		onDrop(go);
	}
	void OnInput(string text){
		onInput(text);
	}
	void OnSubmit(){
		onSubmit();
	}
	void OnTooltip(bool show){
		onTooltip(show);
	}
	#endregion
}
