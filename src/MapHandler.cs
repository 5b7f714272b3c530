using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level minimap: one marker per map object, kept at the object's x/z times _fScale and
/// hidden while the object is gone or inactive.
/// </summary>
public class MapHandler : MonoBehaviour {

	public static MapHandler Instance;

	public GameObject		_MarkerPrefab;
	// Parent of the markers; the handler's own transform when not set.
	public Transform		_MapParent;
	public float			_fScale = 1f;

	GameObject[]			_MapObjects = new GameObject[0];
	List<GameObject>		_Markers = new List<GameObject>();

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		if(Instance == null) {
			Instance = this;
		}
	}

	void OnDisable()
	{
		if(Instance != null) {
			Instance = null;
		}
	}

	public void InitializeMapDatas(GameObject[] _objects)
	{
		for(int i = _Markers.Count - 1; i >= 0; i--) {
			Destroy(_Markers[i]);
		}
		_Markers.Clear();

		_MapObjects = _objects;
		Transform _parent = _MapParent != null ? _MapParent : transform;
		for(int i = 0; i < _MapObjects.Length; i++) {
			GameObject _marker = Instantiate(_MarkerPrefab) as GameObject;
			_marker.transform.parent = _parent;
			_Markers.Add(_marker);
		}
		Update();
	}

	void Update()
	{
		for(int i = 0; i < _Markers.Count; i++) {
			// A destroyed object compares equal to null.
			bool _bShow = _MapObjects[i] != null && _MapObjects[i].activeInHierarchy;
			if(_Markers[i].activeSelf != _bShow) {
				_Markers[i].SetActive(_bShow);
			}
			if(_bShow) {
				Vector3 _pos = _MapObjects[i].transform.position;
				_Markers[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(_pos.x * _fScale, _pos.z * _fScale);
			}
		}
	}
}
