/*
 * At start, loads animation prefabs from Resources by numbered paths and adds each prefab's clip
 * to the first child's Animation under the path name. When a plain path such as Path10_01 is
 * missing, lettered variants _A, _B and onward are tried instead. Both counters advance together,
 * so the paths tried are Path10_01, Path11_02, Path12_03 and so on. When all clips are added,
 * Path11_02_B is set to loop.
 */
using UnityEngine;
using System.Text;

public class AnimTest : MonoBehaviour
{
	public Mesh mesh;
	public Material material;
	public GameObject src;


	// Use this for initialization
	void Start ()
	{
		GameObject _player = this.gameObject.transform.GetChild(0).gameObject;
		
		Animation _playerAnimation = _player.GetComponent<Animation>();

		int _bossID = 10;
		int _index = 1;

		while (true)
		{
			StringBuilder _path = new StringBuilder();
			_path.AppendFormat("path/Path{0}_{1:00}", _bossID, _index);
			GameObject _bossAdd = Resources.Load(_path.ToString()) as GameObject;

			if (_bossAdd == null)
			{
				char _patternIndex = 'A';

				while (true)
				{
					_path = new StringBuilder();
					_path.AppendFormat("path/Path{0}_{1:00}_{2}", _bossID, _index, _patternIndex);
					_bossAdd = Resources.Load(_path.ToString()) as GameObject;

					if (_bossAdd == null)
						break;

					Animation _prefabAnimation = _bossAdd.GetComponent<Animation>();
					_playerAnimation.AddClip(_prefabAnimation.clip, string.Format("Path{0}_{1:00}_{2}", _bossID, _index, _patternIndex));
					_patternIndex++;

					Debug.Log(_path.ToString());
				}

				// If not even the _A variant loaded, the run of paths has ended; this is the only
				// exit from the outer loop.
				if (_patternIndex == 'A')
					break;
			}
			else
			{
				Animation _prefabAnimation = _bossAdd.GetComponent<Animation>();
				_playerAnimation.AddClip(_prefabAnimation.clip, string.Format("Path{0}_{1:00}", _bossID, _index));
				Debug.Log(_path.ToString());
			}

			_index++;
			_bossID++;
		}

		_playerAnimation.clip = _playerAnimation.GetClip( "Path11_02_B");
		var b = _playerAnimation.Play();
		_playerAnimation.wrapMode = WrapMode.Loop;
		Debug.Log (_playerAnimation.GetClipCount() );
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
