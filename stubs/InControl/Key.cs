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
			_keys = keys;
		}

		public Key Get(int index)
		{
			return _keys[index];
		}

		/// <summary>
		/// True while every key of the combination is held.
		/// </summary>
		internal bool IsPressed
		{
			get
			{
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
			if (_keys.Length != other._keys.Length)
				return false;
			for (int i = 0; i < _keys.Length; i++)
			{
				if (System.Array.IndexOf(other._keys, _keys[i]) < 0)
					return false;
			}
			return true;
		}

		internal int KeysHash()
		{
			int hash = 0;
			for (int i = 0; i < _keys.Length; i++)
				hash += (int)_keys[i] * 397;
			return hash;
		}

		public override string ToString()
		{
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

		/// <summary>
		/// Every Key is named as its KeyCode.
		/// </summary>
		internal static bool IsHeld(Key key)
		{
			return key != Key.None && Input.GetKey((KeyCode)System.Enum.Parse(typeof(KeyCode), key.ToString()));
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
