/*
 * Routes game input between a gamepad action set and a keyboard action set held by one lazily
 * created shared instance, and turns the four movement directions into press, release and
 * auto-repeat events. Button and axis queries go to the gamepad while its LastInputType is
 * DeviceBindingSource and to the keyboard otherwise. Each direction has a static PulsePopKeyPress
 * tracker. A PushAxisRawDir call must update that tracker before the matching Pulse or Pop call
 * reads it, so callers poll Push first, normally once per frame. Keyboard bindings are restored
 * from PlayerPrefs when the instance is built, and written back by Save and Clear.
 */
using UnityEngine;
using System;

namespace PlayerInput
{
	public class InputManage
	{
		public static bool _disableInput = false;
		/// <summary>
		/// An axis value must be strictly greater than this to count as a push; with 0.25, a stick
		/// at 0.25 is not pushed and one at 0.26 is.
		/// </summary>
		private static float s_push_pitch = 0.25f;
		/// <summary>
		/// Delay in seconds before the first repeat pulse while a direction stays held. A tracker
		/// copies it into _nextTime when built and again on each release, so a change reaches a
		/// tracker only after that tracker's next release.
		/// </summary>
		private static float s_pulse_first_time = 0.5f;
		/// <summary>
		/// Interval between later repeat pulses; PushKey copies it into the tracker at the moment
		/// of each press.
		/// </summary>
		private static float s_pulse_speed = 0.15f;
		/// <summary>
		/// One tracker per direction, shared by all callers and kept across RestSingleton. Static
		/// fields initialise in textual order, so the timing fields above are already set when
		/// these trackers read them.
		/// </summary>
		private static PulsePopKeyPress s_pulsePopKeyPressUp    = new PulsePopKeyPress();
		private static PulsePopKeyPress s_pulsePopKeyPressDown  = new PulsePopKeyPress();
		private static PulsePopKeyPress s_pulsePopKeyPressLeft  = new PulsePopKeyPress();
		private static PulsePopKeyPress s_pulsePopKeyPressRight = new PulsePopKeyPress();
		/// <summary>
		/// Tracks one direction as bit flags: Has marks a press not yet reported, Down marks held,
		/// and Up marks a release not yet reported. With the defaults, a push at t=10 makes
		/// IsPulsePopKey true at 10 (from Has) and false until 10.5. It is then true at 10.5,
		/// 10.65, 10.8 and so on until the release.
		/// </summary>
		public class PulsePopKeyPress
		{
			/// <summary>
			/// Real time at which the next repeat pulse is due.
			/// </summary>
			private float _pt;
			/// <summary>
			/// Delay to add for the next pulse: the first-time delay until a press uses it, then
			/// the repeat interval.
			/// </summary>
			private float _nextTime = s_pulse_first_time;
			
			public enum KeyState
			{
				None = 0,
				Up   = 1,
				Down = 2,
				Has  = 4,
				HasUp= 8,
			}
			
			private KeyState  _keyState = KeyState.None;
			private bool _havePulse     = false;
			
			public PulsePopKeyPress(){
			}
			
			/// <summary>
			/// Acts only on the change from not held to held, so calling it every frame while held
			/// keeps the original schedule. A release still waiting in Up is overwritten here, and
			/// IsPopKey will not report it.
			/// </summary>
			public void PushKey(){
				if( (_keyState & KeyState.Down) == 0 )
				{
					_keyState = KeyState.Has|KeyState.Down;
					_pt = Time.realtimeSinceStartup + _nextTime;
					_nextTime = s_pulse_speed;
				}
			}
			
			/// <summary>
			/// Acts only while held. It sets Up alone, which also drops a press edge not yet read
			/// by IsPulsePopKey, and it re-arms the first-time delay for the next press.
			/// </summary>
			public void PopKey(){
				if( (_keyState & KeyState.Down) != 0 )
				{
					_nextTime = s_pulse_first_time;
					_pt = 0f;
					_keyState = KeyState.Up;
				}
			}
			
			//脉冲
			public bool IsPulsePopKey(){
				// The press edge is reported once, ahead of any timed pulse.
				if( (_keyState & KeyState.Has) != 0 )
				{		
					_keyState = _keyState & ~KeyState.Has;
					return true;
				}
				
				if( (_keyState & KeyState.Down) != 0 )
				{
					// The next due time is counted from this read, not from the previous due time,
					// so a slow frame delays later pulses instead of yielding several at once.
					if( _pt <= Time.realtimeSinceStartup )
					{
						_pt = Time.realtimeSinceStartup + _nextTime;
						return true;
					}
				}
				
				return false;
			}
			
			public bool IsPopKey(){
				// Reports a release once and clears all flags.
				if( (_keyState & KeyState.Up) != 0 )
				{		
					_keyState = KeyState.None;
					return true;
				}
				return false;
			}
		}

		
		/// <summary>
		/// Keyboard defaults are built first so that Load can replace them with the saved profile;
		/// the gamepad set is built from defaults only.
		/// </summary>
		public InputManage()
		{
			_joystickInput = JoystickInput.CreateWithDefaultBindings();
			_keyboardInput = KeyboardInput.CreateWithDefaultBindings();
			Load();
        }

        /// <summary>
        /// Built on first access, which also reads the saved keyboard profile.
        /// </summary>
        public static InputManage Singleton { get {
				if( s_inputManage == null ) {
					s_inputManage = new InputManage();
				}
				return s_inputManage;
			 }
		}
		
		/// <summary>
		/// Discards the current instance and builds a new one, rereading PlayerPrefs; the static
		/// direction trackers and timing values keep their state.
		/// </summary>
		public static void RestSingleton(){
			s_inputManage = new InputManage();
		}
		
		#region 
		/// <summary>
		/// Returns only DeviceBindingSource or KeyBindingSource. When the gamepad was last used and
		/// any key is now down, it still reports the device this time. It also clears the gamepad's
		/// LastInputType, so the next read and the instance queries switch to the keyboard.
		/// </summary>
		public static InControl.BindingSourceType LastInputType{ get {
				if( Singleton._joystickInput.LastInputType == InControl.BindingSourceType.DeviceBindingSource )
				{
					if( InControl.InputManager.AnyKeyIsPressed ){
						Singleton._joystickInput.LastInputType = InControl.BindingSourceType.None;
					}
					return InControl.BindingSourceType.DeviceBindingSource;
				}
				return InControl.BindingSourceType.KeyBindingSource;
			}
		}
		
		/// <summary>
		/// Compares the name, in order, against the eight button action names set in KeyboardInput,
		/// such as "Button A" or "Start", and returns the text of the first key of the first
		/// binding. Movement and arrow actions are not searched. Returns an empty string when no
		/// name matches or the lookup gives null.
		/// </summary>
		public static string GetCurrentkeyboardByName(string button)
		{
			InControl.KeyBindingSource keybind = null;
			
			if(Singleton._keyboardInput.ButtonA.Name.Equals(button)){
				keybind = Singleton._keyboardInput.ButtonA.GetFirstBinding(0);
			}else if(Singleton._keyboardInput.ButtonB.Name.Equals(button)){
				keybind = Singleton._keyboardInput.ButtonB.GetFirstBinding(0);
			}else if(Singleton._keyboardInput.ButtonX.Name.Equals(button)){
				keybind = Singleton._keyboardInput.ButtonX.GetFirstBinding(0);
			}else if(Singleton._keyboardInput.ButtonY.Name.Equals(button)){
				keybind = Singleton._keyboardInput.ButtonY.GetFirstBinding(0);
			}else if(Singleton._keyboardInput.Start.Name.Equals(button)){
				keybind = Singleton._keyboardInput.Start.GetFirstBinding(0);
			}else if(Singleton._keyboardInput.Back.Name.Equals(button)){
				keybind = Singleton._keyboardInput.Back.GetFirstBinding(0);
			}else if(Singleton._keyboardInput.ButtonL.Name.Equals(button)){
				keybind = Singleton._keyboardInput.ButtonL.GetFirstBinding(0);
			}else if(Singleton._keyboardInput.ButtonR.Name.Equals(button)){
				keybind = Singleton._keyboardInput.ButtonR.GetFirstBinding(0);
			}
			
			if(keybind!=null){
				return keybind.Control.Get(0).ToString();
			}
			else{
				return string.Empty;
			}
		}
		#endregion
			
		public static bool disableInput{ 
			get { return _disableInput; } 
			set { _disableInput = value; }
		}

		public static float pushDirPitch{ 
			get { return s_push_pitch; } 
			set { s_push_pitch = value; }
		}

		public static float pulseFirstTime{ 
			get { return s_pulse_first_time; } 
			set { s_pulse_first_time = value; }
		}
		
		public static float pulseSpeed{ 
			get { return s_pulse_speed; } 
			set { s_pulse_speed = value; }
		}
		
		//按下时的值
		public bool GetButtonDown(InType inType)
		{
			// Picks the source from the gamepad's own LastInputType field, without the any-key
			// reset done by the static LastInputType.
			if( _joystickInput.LastInputType == InControl.BindingSourceType.DeviceBindingSource )
			{
				return _joystickInput.GetButtonDown(inType);
			}else{
				return _keyboardInput.GetButtonDown(inType);
			}
		}
		
		//松手时的值
		public bool GetButtonUp(InType inType)
		{
			if( _joystickInput.LastInputType == InControl.BindingSourceType.DeviceBindingSource )
			{
				return _joystickInput.GetButtonUp(inType);
			}else{
				return _keyboardInput.GetButtonUp(inType);
			}
		}
		
		//摇杆推动丶 GetAxis
		public bool GetAxis(InType inType)
		{
			// Stays false for any inType other than the four directions.
			bool rt_val = false;
			if( _joystickInput.LastInputType == InControl.BindingSourceType.DeviceBindingSource )
			{
                switch (inType)
                {
                    case InType.Right:
                        if (_joystickInput.Move.Right.Value > s_push_pitch)
                        {
                            rt_val = true;
                        }
                        break;
                    case InType.Left:
                        if (_joystickInput.Move.Left.Value > s_push_pitch)
                        {
                            rt_val = true;
                        }
                        break;
                    case InType.Up:
                        if (_joystickInput.Move.Up.Value > s_push_pitch)
                        {
                            rt_val = true;
                        }
                        break;
                    case InType.Down:
                        if (_joystickInput.Move.Down.Value > s_push_pitch)
                        {
                            rt_val = true;
                        }
                        break;
                }

                return rt_val;
			}else{					
                // On the keyboard, the two-axis Move made from the Move Left/Right/Up/Down actions
                // is checked first and the arrow actions second. The second switch can only set
                // the result to true, so either source pushed past the threshold counts.
                switch (inType)
                {
                    case InType.Right:
                        if (_keyboardInput.Move.Right.Value > s_push_pitch)
                        {
                            rt_val = true;
                        }
                        break;
                    case InType.Left:
                        if (_keyboardInput.Move.Left.Value > s_push_pitch)
                        {
                            rt_val = true;
                        }
                        break;
                    case InType.Up:
                        if (_keyboardInput.Move.Up.Value > s_push_pitch)
                        {
                            rt_val = true;
                        }
                        break;
                    case InType.Down:
                        if (_keyboardInput.Move.Down.Value > s_push_pitch)
                        {
                            rt_val = true;
                        }
                        break;
                }

                switch (inType)
                {
                    case InType.Right:
                        if (_keyboardInput.RightArrow.Value > s_push_pitch)
                        {
                            rt_val = true;
                        }
                        break;
                    case InType.Left:
                        if (_keyboardInput.LeftArrow.Value > s_push_pitch)
                        {
                            rt_val = true;
                        }
                        break;
                    case InType.Up:
                        if (_keyboardInput.UpArrow.Value > s_push_pitch)
                        {
                            rt_val = true;
                        }
                        break;
                    case InType.Down:
                        if (_keyboardInput.DownArrow.Value > s_push_pitch)
                        {
                            rt_val = true;
                        }
                        break;
                }
                  					
			}
				
			return rt_val;
		}

		/// <summary>
		/// Only this call feeds the Up tracker, so it must run before PulseAxisRawDirUp or
		/// PopAxisRawDirUp in the same frame; it returns the raw pushed state.
		/// </summary>
		public static bool PushAxisRawDirUp()
		{
			bool rt_val = Singleton.GetAxis(InType.Up);
			
			if (rt_val) s_pulsePopKeyPressUp.PushKey();
            else        s_pulsePopKeyPressUp.PopKey();
			
			return rt_val;
		}
		
		/// <summary>
		/// True once per release, after a PushAxisRawDirUp call has seen the direction let go.
		/// </summary>
		public static bool PopAxisRawDirUp()
		{
			return s_pulsePopKeyPressUp.IsPopKey();
		}
		
		/// <summary>
		/// True on the press and then on each repeat, with the timing set by PulsePopKeyPress.
		/// </summary>
		public static bool PulseAxisRawDirUp()
		{
			return s_pulsePopKeyPressUp.IsPulsePopKey();
		}
		
		/// <summary>
		/// Replaces only the Down tracker, clearing its pending press, release and timing; the
		/// other three directions keep theirs.
		/// </summary>
		public static void RestPulsePopKeyPress()
		{
			s_pulsePopKeyPressDown = new PulsePopKeyPress();
		}
		
		public static bool PushAxisRawDirDown()
		{
			bool rt_val = Singleton.GetAxis(InType.Down);
			if (rt_val) s_pulsePopKeyPressDown.PushKey();
            else        s_pulsePopKeyPressDown.PopKey();
			
			return rt_val;
		}
		
		public static bool PopAxisRawDirDown()
		{
			return s_pulsePopKeyPressDown.IsPopKey();
		}
		
		public static bool PulseAxisRawDirDown()
		{
			return s_pulsePopKeyPressDown.IsPulsePopKey();
		}
		public static bool PushAxisRawDirLeft()
		{
			bool rt_val = Singleton.GetAxis(InType.Left);
			if (rt_val) s_pulsePopKeyPressLeft.PushKey();
            else        s_pulsePopKeyPressLeft.PopKey();
			
			return rt_val;
		}
		
		public static bool PopAxisRawDirLeft()
		{
			return s_pulsePopKeyPressLeft.IsPopKey();
		}
		
		public static bool PulseAxisRawDirLeft()
		{
			return s_pulsePopKeyPressLeft.IsPulsePopKey();
		}
		public static bool PushAxisRawDirRight()
		{
			bool rt_val = Singleton.GetAxis(InType.Right);
			if (rt_val) s_pulsePopKeyPressRight.PushKey();
            else        s_pulsePopKeyPressRight.PopKey();
			
			return rt_val;
		}
		
		public static bool PopAxisRawDirRight()
		{
			return s_pulsePopKeyPressRight.IsPopKey();
		}
		
		public static bool PulseAxisRawDirRight()
		{
			return s_pulsePopKeyPressRight.IsPulsePopKey();
		}

		/// <summary>
		/// Stores only the keyboard profile, under the key that Load reads; gamepad bindings are
		/// not saved.
		/// </summary>
		public static void Save()
		{
	 		string profile = Singleton._keyboardInput.Save();
			PlayerPrefs.SetString("keyboardInput2",profile);
		}
		
		/// <summary>
		/// Overwrites the saved profile as well, so the defaults also survive the next
		/// RestSingleton or restart.
		/// </summary>
		public static void Clear()
		{
			Singleton._keyboardInput = KeyboardInput.CreateWithDefaultBindings();
			Save();
		}
		
		/// <summary>
		/// Without a saved profile, the default bindings made in the constructor stay in place.
		/// </summary>
		void Load()
		{
			if ( PlayerPrefs.HasKey("keyboardInput2") )
			{
				// load button config
				string profile = PlayerPrefs.GetString("keyboardInput2");
				_keyboardInput.Reset();
				_keyboardInput.Load( profile );
			}
		}
		
		/// <summary>
		/// Public so that other scripts can read actions directly; Clear and
		/// ResetPlayerInputConfiguration swap in a new default keyboard set.
		/// </summary>
		public JoystickInput _joystickInput;
		public KeyboardInput _keyboardInput;
		

		private static InputManage s_inputManage  = null;
	}
	
}
