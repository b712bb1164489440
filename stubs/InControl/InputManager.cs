// Stand-in for the InControl input library: the library's global state (InputManager): the pad, the action
// sets it keeps up to date, and the game's own switch DisalbeInput of its copy of the library.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	public static class InputManager
	{
		static InputDevice s_activeDevice;
		static int s_tick;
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
			get
			{
				if (s_activeDevice == null)
					s_activeDevice = new InputDevice();
				return s_activeDevice;
			}
		}

		/// <summary>
		/// The update the action sets are to show. While the InControlManager runs, that is its last Update,
		/// as in the library: fixed steps see the state of the frame before, and the scripts that update
		/// after the manager see this frame's. Without a running manager: the current frame, from its first read.
		/// </summary>
		internal static long UpdateTick
		{
			get
			{
				InControlManager manager = InControlManager.Instance;
				if (manager != null && manager.enabled && manager.gameObject.activeSelf)
					return s_tick;
				return -1L - Time.frameCount;
			}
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
		/// The manager's Update: a new update, which every live action set takes at once.
		/// </summary>
		internal static void UpdatePlayerActionSets()
		{
			s_tick++;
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
