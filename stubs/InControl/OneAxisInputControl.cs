// Stand-in for the InControl input library: the one-axis control (OneAxisInputControl) that actions, the
// halves of a two-axis action and a pad's controls share, and the pad's control (InputControl).
namespace InControl
{
	/// <summary>
	/// A value and its pressed state, as of the last update of the action set that owns it.
	/// WasPressed/WasReleased are true only in the update where the state changed.
	/// </summary>
	public class OneAxisInputControl
	{
		internal PlayerActionSet _owner;
		internal float _value;
		bool _state;
		bool _lastState;

		public float Value
		{
			get
			{
				Refresh();
				return _value;
			}
		}

		public bool WasPressed
		{
			get
			{
				Refresh();
				return _state && !_lastState;
			}
		}

		public bool WasReleased
		{
			get
			{
				Refresh();
				return !_state && _lastState;
			}
		}

		/// <summary>
		/// Brings the owning set up to the current frame before anything is read from it.
		/// </summary>
		internal void Refresh()
		{
			if (_owner != null)
				_owner.UpdateOnce();
		}

		internal void Commit(float value)
		{
			_lastState = _state;
			_value = value;
			_state = value != 0f;
		}
	}

	/// <summary>
	/// One control of a pad; its value is whatever the player (a test or the start program) set on the device.
	/// </summary>
	public class InputControl : OneAxisInputControl
	{
	}
}
