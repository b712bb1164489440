// Stand-in for the InControl input library: the keyboard keys (Key), key combinations (KeyCombo) and the
// reading of the engine's key state for them.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	/// <summary>
	/// A keyboard key. The names are shown to the player (the rebind labels), so they are plain key names.
	/// </summary>
	public enum Key
	{
		None,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Space, Return, Escape, Tab, Backspace,
		UpArrow, DownArrow, LeftArrow, RightArrow,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
	}

	/// <summary>
	/// One key or several keys held together.
	/// </summary>
	public struct KeyCombo
	{
		Key[] _keys;

		public KeyCombo(params Key[] keys)
		{
			List<Key> list = new List<Key>();
			if (keys != null)
			{
				foreach (Key key in keys)
				{
					if (key != Key.None && !list.Contains(key))
						list.Add(key);
				}
			}
			_keys = list.ToArray();
		}

		internal int Count
		{
			get { return _keys == null ? 0 : _keys.Length; }
		}

		public Key Get(int index)
		{
			if (index < 0 || index >= Count)
				return Key.None;
			return _keys[index];
		}

		/// <summary>
		/// True while every key of the combination is held.
		/// </summary>
		internal bool IsPressed
		{
			get
			{
				if (Count == 0)
					return false;
				foreach (Key key in _keys)
				{
					if (!KeyState.IsHeld(key))
						return false;
				}
				return true;
			}
		}

		internal bool SameKeys(KeyCombo other)
		{
			if (Count != other.Count)
				return false;
			for (int i = 0; i < Count; i++)
			{
				if (System.Array.IndexOf(other._keys, _keys[i]) < 0)
					return false;
			}
			return true;
		}

		internal int KeysHash()
		{
			int hash = 0;
			for (int i = 0; i < Count; i++)
				hash += (int)_keys[i] * 397;
			return hash;
		}

		public override string ToString()
		{
			if (Count == 0)
				return string.Empty;
			return string.Join("+", System.Array.ConvertAll(_keys, k => k.ToString()));
		}

		internal static bool TryParse(string text, out KeyCombo combo)
		{
			combo = new KeyCombo();
			List<Key> keys = new List<Key>();
			foreach (string part in text.Split('+'))
			{
				Key key;
				if (!System.Enum.TryParse(part, false, out key) || !System.Enum.IsDefined(typeof(Key), key) || key == Key.None)
					return false;
				keys.Add(key);
			}
			combo = new KeyCombo(keys.ToArray());
			return true;
		}
	}

	/// <summary>
	/// The engine's keyboard state (UnityEngine.Input.GetKey) for each Key.
	/// </summary>
	internal static class KeyState
	{
		static readonly Key[] s_allKeys = (Key[])System.Enum.GetValues(typeof(Key));

		internal static KeyCode ToKeyCode(Key key)
		{
			switch (key)
			{
				case Key.A: return KeyCode.A;
				case Key.B: return KeyCode.B;
				case Key.C: return KeyCode.C;
				case Key.D: return KeyCode.D;
				case Key.E: return KeyCode.E;
				case Key.F: return KeyCode.F;
				case Key.G: return KeyCode.G;
				case Key.H: return KeyCode.H;
				case Key.I: return KeyCode.I;
				case Key.J: return KeyCode.J;
				case Key.K: return KeyCode.K;
				case Key.L: return KeyCode.L;
				case Key.M: return KeyCode.M;
				case Key.N: return KeyCode.N;
				case Key.O: return KeyCode.O;
				case Key.P: return KeyCode.P;
				case Key.Q: return KeyCode.Q;
				case Key.R: return KeyCode.R;
				case Key.S: return KeyCode.S;
				case Key.T: return KeyCode.T;
				case Key.U: return KeyCode.U;
				case Key.V: return KeyCode.V;
				case Key.W: return KeyCode.W;
				case Key.X: return KeyCode.X;
				case Key.Y: return KeyCode.Y;
				case Key.Z: return KeyCode.Z;
				case Key.Alpha0: return KeyCode.Alpha0;
				case Key.Alpha1: return KeyCode.Alpha1;
				case Key.Alpha2: return KeyCode.Alpha2;
				case Key.Alpha3: return KeyCode.Alpha3;
				case Key.Alpha4: return KeyCode.Alpha4;
				case Key.Alpha5: return KeyCode.Alpha5;
				case Key.Alpha6: return KeyCode.Alpha6;
				case Key.Alpha7: return KeyCode.Alpha7;
				case Key.Alpha8: return KeyCode.Alpha8;
				case Key.Alpha9: return KeyCode.Alpha9;
				case Key.Space: return KeyCode.Space;
				case Key.Return: return KeyCode.Return;
				case Key.Escape: return KeyCode.Escape;
				case Key.Tab: return KeyCode.Tab;
				case Key.Backspace: return KeyCode.Backspace;
				case Key.UpArrow: return KeyCode.UpArrow;
				case Key.DownArrow: return KeyCode.DownArrow;
				case Key.LeftArrow: return KeyCode.LeftArrow;
				case Key.RightArrow: return KeyCode.RightArrow;
				case Key.LeftShift: return KeyCode.LeftShift;
				case Key.RightShift: return KeyCode.RightShift;
				case Key.LeftControl: return KeyCode.LeftControl;
				case Key.RightControl: return KeyCode.RightControl;
				case Key.LeftAlt: return KeyCode.LeftAlt;
				case Key.RightAlt: return KeyCode.RightAlt;
			}
			return KeyCode.None;
		}

		internal static bool IsHeld(Key key)
		{
			return key != Key.None && Input.GetKey(ToKeyCode(key));
		}

		/// <summary>
		/// Every key held now, in the order of the Key enum.
		/// </summary>
		internal static List<Key> HeldKeys()
		{
			List<Key> held = new List<Key>();
			foreach (Key key in s_allKeys)
			{
				if (IsHeld(key))
					held.Add(key);
			}
			return held;
		}
	}
}
