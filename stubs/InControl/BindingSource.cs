// Stand-in for the InControl input library: the bindings of an action (BindingSource and its key and pad
// kinds KeyBindingSource, DeviceBindingSource) and the options of listening for a new binding
// (BindingListenOptions).
using System;

namespace InControl
{
	/// <summary>
	/// Where an action takes a value from. Two bindings are equal when they read the same input.
	/// </summary>
	public abstract class BindingSource
	{
		public abstract float GetValue(InputDevice inputDevice);

		public abstract string Name { get; }

		public abstract string DeviceName { get; }

		public abstract BindingSourceType BindingSourceType { get; }

		public static bool operator ==(BindingSource a, BindingSource b)
		{
			if (ReferenceEquals(a, b))
				return true;
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
				return false;
			return a.Equals(b);
		}

		public static bool operator !=(BindingSource a, BindingSource b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	/// <summary>
	/// A key (or keys held together) of the keyboard: 1 while held, else 0.
	/// </summary>
	public class KeyBindingSource : BindingSource
	{
		KeyCombo _control;

		public KeyBindingSource(params Key[] keys)
		{
			_control = new KeyCombo(keys);
		}

		internal KeyBindingSource(KeyCombo control)
		{
			_control = control;
		}

		public KeyCombo Control
		{
			get { return _control; }
		}

		public override float GetValue(InputDevice inputDevice)
		{
			return _control.IsPressed ? 1f : 0f;
		}

		public override string Name
		{
			get { return _control.ToString(); }
		}

		public override string DeviceName
		{
			get { return "Keyboard"; }
		}

		public override BindingSourceType BindingSourceType
		{
			get { return BindingSourceType.KeyBindingSource; }
		}

		public override bool Equals(object obj)
		{
			KeyBindingSource other = obj as KeyBindingSource;
			return !ReferenceEquals(other, null) && _control.SameKeys(other._control);
		}

		public override int GetHashCode()
		{
			return _control.KeysHash();
		}
	}

	/// <summary>
	/// A control of the pad: its value, read from the device the action reads.
	/// </summary>
	public class DeviceBindingSource : BindingSource
	{
		public InputControlType Control { get; protected set; }

		protected DeviceBindingSource()
		{
		}

		internal DeviceBindingSource(InputControlType control)
		{
			Control = control;
		}

		public override float GetValue(InputDevice inputDevice)
		{
			return inputDevice.GetControl(Control).Value;
		}

		public override string Name
		{
			get { return Control.ToString(); }
		}

		public override string DeviceName
		{
			get { return "Controller"; }
		}

		public override BindingSourceType BindingSourceType
		{
			get { return BindingSourceType.DeviceBindingSource; }
		}

		public override bool Equals(object obj)
		{
			DeviceBindingSource other = obj as DeviceBindingSource;
			return !ReferenceEquals(other, null) && other.GetType() == GetType() && other.Control == Control;
		}

		public override int GetHashCode()
		{
			return GetType().GetHashCode() ^ (int)Control;
		}
	}

	/// <summary>
	/// What happens to a binding found while an action of the set listens for one.
	/// </summary>
	public class BindingListenOptions
	{
		public bool IncludeUnknownControllers;

		/// <summary>
		/// Most bindings an action may hold when the found one is added rather than put in place of another;
		/// 0 means no limit.
		/// </summary>
		public uint MaxAllowedBindings;

		/// <summary>
		/// Asked first about every binding found; false turns it down and listening goes on.
		/// </summary>
		public Func<PlayerAction, BindingSource, bool> OnBindingFound;

		public Action<PlayerAction, BindingSource> OnBindingAdded;

		public Action<PlayerAction, BindingSource, BindingSourceRejectionType> OnBindingRejected;
	}
}
