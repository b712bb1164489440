// Stand-in for the InControl input library: the set of actions (PlayerActionSet) the game's InputBase
// derives from: its per-frame update, the input type that last moved it, listening options, and
// Save/Load/Reset of its bindings.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace InControl
{
	public abstract class PlayerActionSet
	{
		const string SaveHeader = "PlayerActionSet 1";

		readonly List<PlayerAction> _actions = new List<PlayerAction>();
		readonly List<PlayerTwoAxisAction> _twoAxisActions = new List<PlayerTwoAxisAction>();
		readonly BindingListenOptions _listenOptions = new BindingListenOptions();
		BindingSourceType _lastInputType = BindingSourceType.None;
		long _updatedTick = long.MinValue;
		internal PlayerAction _listeningAction;

		protected PlayerActionSet()
		{
			InputManager.AttachPlayerActionSet(this);
		}

		protected PlayerAction CreatePlayerAction(string name)
		{
			PlayerAction action = new PlayerAction(name, this);
			_actions.Add(action);
			return action;
		}

		protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
		{
			PlayerTwoAxisAction action = new PlayerTwoAxisAction(negativeX, positiveX, negativeY, positiveY, this);
			_twoAxisActions.Add(action);
			return action;
		}

		public BindingListenOptions ListenOptions
		{
			get { return _listenOptions; }
		}

		/// <summary>
		/// The kind of binding (key or pad) that last changed the value of one of the set's actions.
		/// </summary>
		public BindingSourceType LastInputType
		{
			get
			{
				UpdateOnce();
				return _lastInputType;
			}
			set
			{
				UpdateOnce();
				_lastInputType = value;
			}
		}

		/// <summary>
		/// Brings the set up to InputManager.UpdateTick, once for each update, before anything of it is read.
		/// </summary>
		internal void UpdateOnce()
		{
			long tick = InputManager.UpdateTick;
			if (tick == _updatedTick)
				return;
			_updatedTick = tick;
			Update();
		}

		void Update()
		{
			if (_listeningAction != null)
				_listeningAction.Listen(_listenOptions);

			bool deviceOff = InputManager.DeviceInputOff;
			InputDevice device = InputManager.ActiveDevice;
			foreach (PlayerAction action in _actions)
			{
				float value = 0f;
				BindingSource from = null;
				foreach (BindingSource binding in action._bindings)
				{
					if (deviceOff && binding is DeviceBindingSource)
						continue;
					float v = binding.GetValue(device);
					if (System.Math.Abs(v) > System.Math.Abs(value))
					{
						value = v;
						from = binding;
					}
				}
				if (from != null && value != action._value)
					_lastInputType = from.BindingSourceType;
				action.Commit(value);
			}
			foreach (PlayerTwoAxisAction action in _twoAxisActions)
				action.Commit();
		}

		internal bool HasBinding(BindingSource binding)
		{
			foreach (PlayerAction action in _actions)
			{
				if (action.HasBinding(binding))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Every action back to its default bindings (those added by AddDefaultBinding).
		/// </summary>
		public void Reset()
		{
			foreach (PlayerAction action in _actions)
				action.ResetBindings();
		}

		/// <summary>
		/// The bindings of every action as text: a header line, then one line per action with its name and
		/// its bindings ("Key:K", "Key:LeftShift+K", "Device:Action1"), separated by tabs.
		/// </summary>
		public string Save()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(SaveHeader).Append('\n');
			foreach (PlayerAction action in _actions)
			{
				sb.Append(action.Name);
				foreach (BindingSource binding in action._bindings)
				{
					if (binding.GetType() == typeof(KeyBindingSource))
						sb.Append("\tKey:").Append(((KeyBindingSource)binding).Control.ToString());
					else if (binding.GetType() == typeof(DeviceBindingSource))
						sb.Append("\tDevice:").Append(((DeviceBindingSource)binding).Control.ToString());
				}
				sb.Append('\n');
			}
			return sb.ToString();
		}

		/// <summary>
		/// Gives the actions named in <paramref name="data"/> (text from Save) the bindings listed for them.
		/// Data of another form is ignored, as are unknown actions and bindings that can't be read.
		/// </summary>
		public void Load(string data)
		{
			string[] lines = data.Replace("\r", "").Split('\n');
			if (lines[0] != SaveHeader)
				return;
			for (int i = 1; i < lines.Length; i++)
			{
				string[] parts = lines[i].Split('\t');
				PlayerAction action = _actions.Find(a => a.Name == parts[0]);
				if (action == null)
					continue;
				action.StopListeningForBinding();
				action._bindings.Clear();
				for (int p = 1; p < parts.Length; p++)
				{
					BindingSource binding = ReadBinding(parts[p]);
					if (binding != null)
						action.AddBinding(binding);
				}
			}
		}

		static BindingSource ReadBinding(string text)
		{
			if (text.StartsWith("Key:"))
			{
				KeyCombo combo;
				if (KeyCombo.TryParse(text.Substring(4), out combo))
					return new KeyBindingSource(combo);
			}
			else if (text.StartsWith("Device:"))
			{
				InputControlType control;
				if (System.Enum.TryParse(text.Substring(7), false, out control) && System.Enum.IsDefined(typeof(InputControlType), control))
					return new DeviceBindingSource(control);
			}
			return null;
		}
	}
}
