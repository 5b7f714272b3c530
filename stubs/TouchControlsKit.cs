// Stand-in for the TouchControlsKit on-screen joystick and buttons: a plain stand-in whose values the
// host sets, and whose buttons the host presses for one frame.
using System.Collections.Generic;
using UnityEngine;

namespace TouchControlsKit
{
	public class TCKJoystick : MonoBehaviour
	{
		public static TCKJoystick Instance;

		// Set by the host.
		public float mf_VerticalVal;
		public float mf_HorizontalVal;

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

	public static class TCKInput
	{
		// Button name -> the frame during which it reads as pressed.
		static readonly Dictionary<string, int> pressedFrame = new Dictionary<string, int>();

		// Host hook: the button is down during the next frame only.
		public static void Press(string name)
		{
			pressedFrame[name] = Time.frameCount + 1;
		}

		public static bool GetButtonDown(string name)
		{
			return pressedFrame.TryGetValue(name, out int frame) && frame == Time.frameCount;
		}
	}
}
