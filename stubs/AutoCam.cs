// Stand-in for Unity Standard Assets' AutoCam camera rig: a plain stand-in that only keeps its target.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	public class AutoCam : MonoBehaviour
	{
		public static AutoCam Instance;

		public Transform Target { get; private set; }

		public void SetTarget(Transform target)
		{
			Target = target;
		}

		void OnEnable()
		{
			if (Instance == null)
				Instance = this;
		}

		void OnDisable()
		{
			if (Instance == this)
				Instance = null;
		}
	}
}
