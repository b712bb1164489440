// Stand-in for the InControl input library: the library's global state (InputManager): the pad, the action
// sets it keeps up to date, and the game's own switch DisalbeInput of its copy of the library.
using System;
using System.Collections.Generic;

namespace InControl
{
	public static class InputManager
	{
		static readonly InputDevice s_activeDevice = new InputDevice();
		static readonly List<WeakReference<PlayerActionSet>> s_playerActionSets = new List<WeakReference<PlayerActionSet>>();

		/// <summary>
		/// True keeps the pad's input from reaching the actions (the game's own addition, name as it calls it).
		/// </summary>
		public static bool DisalbeInput { get; set; }

		/// <summary>
		/// True while any keyboard key is held.
		/// </summary>
		public static bool AnyKeyIsPressed
		{
			get { return KeyState.HeldKeys().Count > 0; }
		}

		/// <summary>
		/// The pad the actions read. There is one; whoever plays the player's part moves its controls with
		/// InputDevice.SetControlValue and reads its motors with LeftMotor/RightMotor.
		/// </summary>
		public static InputDevice ActiveDevice
		{
			get { return s_activeDevice; }
		}

		/// <summary>
		/// Pad input is off while DisalbeInput is set or while the InControlManager's object is inactive.
		/// </summary>
		internal static bool DeviceInputOff
		{
			get
			{
				if (DisalbeInput)
					return true;
				InControlManager manager = InControlManager.Instance;
				return manager != null && !manager.gameObject.activeSelf;
			}
		}

		internal static void AttachPlayerActionSet(PlayerActionSet set)
		{
			s_playerActionSets.Add(new WeakReference<PlayerActionSet>(set));
		}

		/// <summary>
		/// Brings every live action set up to the current frame (each at most once a frame).
		/// </summary>
		internal static void UpdatePlayerActionSets()
		{
			for (int i = s_playerActionSets.Count - 1; i >= 0; i--)
			{
				PlayerActionSet set;
				if (s_playerActionSets[i].TryGetTarget(out set))
					set.UpdateOnce();
				else
					s_playerActionSets.RemoveAt(i);
			}
		}
	}
}
