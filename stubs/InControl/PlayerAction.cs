// Stand-in for the InControl input library: the named action of a set (PlayerAction) with its bindings,
// its default bindings and listening for a new binding; and the two-axis action (PlayerTwoAxisAction)
// built from four of them. Written for the game's copy of the library: Device is public and
// GetFirstBinding(int) exists.
using System.Collections.Generic;

namespace InControl
{
	public class PlayerAction : OneAxisInputControl
	{
		readonly string _name;
		internal readonly List<BindingSource> _bindings = new List<BindingSource>();
		readonly List<BindingSource> _defaultBindings = new List<BindingSource>();

		BindingSource _replacing;
		List<Key> _heldWhenListening = new List<Key>();

		internal PlayerAction(string name, PlayerActionSet owner)
		{
			_name = name;
			_owner = owner;
		}

		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// The pad the action reads (there is one: InputManager.ActiveDevice).
		/// </summary>
		public InputDevice Device
		{
			get { return InputManager.ActiveDevice; }
		}

		/// <summary>
		/// Adds a binding; false for one the action already has.
		/// </summary>
		public bool AddBinding(BindingSource binding)
		{
			if (HasBinding(binding))
				return false;
			_bindings.Add(binding);
			return true;
		}

		/// <summary>
		/// A pad control binding that Reset() brings back.
		/// </summary>
		public void AddDefaultBinding(InputControlType control)
		{
			DeviceBindingSource binding = new DeviceBindingSource(control);
			_defaultBindings.Add(binding);
			AddBinding(binding);
		}

		/// <summary>
		/// The index-th key binding of the action (0: the first), or null.
		/// </summary>
		public KeyBindingSource GetFirstBinding(int index)
		{
			foreach (BindingSource binding in _bindings)
			{
				KeyBindingSource key = binding as KeyBindingSource;
				if (key != null)
				{
					if (index == 0)
						return key;
					index--;
				}
			}
			return null;
		}

		/// <summary>
		/// Listens for the next key pressed, to be put in place of <paramref name="binding"/> (or added when
		/// the action doesn't hold it). Only one action of a set listens at a time.
		/// </summary>
		public void ListenForBindingReplacing(BindingSource binding)
		{
			_replacing = binding;
			_heldWhenListening = KeyState.HeldKeys();
			_owner._listeningAction = this;
		}

		public bool IsListeningForBinding
		{
			get
			{
				Refresh();
				return _owner._listeningAction == this;
			}
		}

		public void StopListeningForBinding()
		{
			if (_owner._listeningAction == this)
			{
				_owner._listeningAction = null;
				_replacing = null;
			}
		}

		internal bool HasBinding(BindingSource binding)
		{
			return _bindings.Contains(binding);
		}

		internal void ResetBindings()
		{
			StopListeningForBinding();
			_bindings.Clear();
			_bindings.AddRange(_defaultBindings);
		}

		/// <summary>
		/// One update of listening: each key that went down since the last one is offered as a binding, in turn,
		/// until one is taken or listening stops.
		/// </summary>
		internal void Listen(BindingListenOptions options)
		{
			List<Key> held = KeyState.HeldKeys();
			List<Key> before = _heldWhenListening;
			_heldWhenListening = held;
			foreach (Key key in held)
			{
				if (before.Contains(key))
					continue;
				KeyBindingSource found = new KeyBindingSource(key);
				if (options.OnBindingFound != null && !options.OnBindingFound(this, found))
				{
					if (_owner._listeningAction != this)
						return;
					continue;
				}
				if (_owner._listeningAction != this)
					return;
				if (HasBinding(found))
				{
					if (options.OnBindingRejected != null)
						options.OnBindingRejected(this, found, BindingSourceRejectionType.DuplicateBindingOnAction);
					continue;
				}
				if (_owner.HasBinding(found))
				{
					if (options.OnBindingRejected != null)
						options.OnBindingRejected(this, found, BindingSourceRejectionType.DuplicateBindingOnActionSet);
					continue;
				}
				int at = _bindings.IndexOf(_replacing);
				if (at >= 0)
				{
					_bindings[at] = found;
				}
				else
				{
					while (options.MaxAllowedBindings > 0 && _bindings.Count >= options.MaxAllowedBindings)
						_bindings.RemoveAt(0);
					_bindings.Add(found);
				}
				StopListeningForBinding();
				if (options.OnBindingAdded != null)
					options.OnBindingAdded(this, found);
				return;
			}
		}
	}

	/// <summary>
	/// Two axes from four actions; Left/Right/Up/Down are the magnitudes of the axes' halves (0..1).
	/// The stronger side of an axis wins; equal sides give 0.
	/// </summary>
	public class PlayerTwoAxisAction
	{
		readonly PlayerAction _negativeX;
		readonly PlayerAction _positiveX;
		readonly PlayerAction _negativeY;
		readonly PlayerAction _positiveY;
		readonly OneAxisInputControl _left = new OneAxisInputControl();
		readonly OneAxisInputControl _right = new OneAxisInputControl();
		readonly OneAxisInputControl _up = new OneAxisInputControl();
		readonly OneAxisInputControl _down = new OneAxisInputControl();

		internal PlayerTwoAxisAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY, PlayerActionSet owner)
		{
			_negativeX = negativeX;
			_positiveX = positiveX;
			_negativeY = negativeY;
			_positiveY = positiveY;
			_left._owner = owner;
			_right._owner = owner;
			_up._owner = owner;
			_down._owner = owner;
		}

		public OneAxisInputControl Left
		{
			get { return _left; }
		}

		public OneAxisInputControl Right
		{
			get { return _right; }
		}

		public OneAxisInputControl Up
		{
			get { return _up; }
		}

		public OneAxisInputControl Down
		{
			get { return _down; }
		}

		/// <summary>
		/// Called by the set after its actions have taken this frame's values.
		/// </summary>
		internal void Commit()
		{
			float x = System.Math.Abs(_positiveX._value) - System.Math.Abs(_negativeX._value);
			float y = System.Math.Abs(_positiveY._value) - System.Math.Abs(_negativeY._value);
			_right.Commit(x > 0f ? x : 0f);
			_left.Commit(x < 0f ? -x : 0f);
			_up.Commit(y > 0f ? y : 0f);
			_down.Commit(y < 0f ? -y : 0f);
		}
	}
}
