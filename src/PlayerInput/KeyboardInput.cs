/*
 * Defines the keyboard action set: sixteen named InControl actions, a two-axis Move built from the
 * four Move actions, and a factory that binds default keys and sets how rebinding listens.
 * InputManage.GetCurrentkeyboardByName compares against these action names, and
 * InputManage.GetAxis reads the arrow actions alongside Move.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters;
using InControl;

namespace PlayerInput
{
    public class KeyboardInput : InputBase
    {
        public PlayerAction UpArrow;
        public PlayerAction DownArrow;
        public PlayerAction LeftArrow;
        public PlayerAction RightArrow;

        public KeyboardInput()
        {
            ButtonA = CreatePlayerAction("Button A");
            ButtonB = CreatePlayerAction("Button B");
            ButtonX = CreatePlayerAction("Button X");
            ButtonY = CreatePlayerAction("Button Y");
            ButtonL = CreatePlayerAction("Button L");
            ButtonR = CreatePlayerAction("Button R");
            Back = CreatePlayerAction("Back");
            Start = CreatePlayerAction("Start");
            Left = CreatePlayerAction("Move Left");
            Right = CreatePlayerAction("Move Right");
            Up = CreatePlayerAction("Move Up");
            Down = CreatePlayerAction("Move Down");
            UpArrow = CreatePlayerAction("UpArrow");
            DownArrow = CreatePlayerAction("DownArrow");
            LeftArrow = CreatePlayerAction("LeftArrow");
            RightArrow = CreatePlayerAction("RightArrow");

            // Move reads the Left, Right, Down and Up actions in that argument order, so rebinding
            // those actions also changes Move.
            Move = CreateTwoAxisPlayerAction(Left, Right, Down, Up);
        }
        
        
        
        
        
        /// <summary>
        /// ButtonL and the four arrow actions get no default key, so they respond only after a
        /// rebind or a loaded profile binds them.
        /// </summary>
        public static KeyboardInput CreateWithDefaultBindings()
        {
            var keyboardControl = new KeyboardInput();

            keyboardControl.ButtonA.AddBinding(new KeyBindingSource(Key.K));    //Xbox A
            keyboardControl.ButtonB.AddBinding(new KeyBindingSource(Key.L));    //Xbox B
            keyboardControl.ButtonX.AddBinding(new KeyBindingSource(Key.J));    //Xbox X
            keyboardControl.ButtonY.AddBinding(new KeyBindingSource(Key.I));    //Xbox Y
            
            keyboardControl.ButtonR.AddBinding(new KeyBindingSource(Key.Space));    //Xbox R
            keyboardControl.Back.AddBinding(new KeyBindingSource(Key.Escape));  //Xbox SELECT
            keyboardControl.Start.AddBinding(new KeyBindingSource(Key.Return));    //Xbox START


            keyboardControl.Up.AddBinding(new KeyBindingSource(Key.W));
            keyboardControl.Down.AddBinding(new KeyBindingSource(Key.S));
            keyboardControl.Left.AddBinding(new KeyBindingSource(Key.A));
            keyboardControl.Right.AddBinding(new KeyBindingSource(Key.D));




            // These options govern later rebinding through ListenForBindingReplacing, and each
            // action keeps at most four bindings.
            keyboardControl.ListenOptions.IncludeUnknownControllers = true;
            keyboardControl.ListenOptions.MaxAllowedBindings = 4;
            // Decides on each detected input. A binding equal to an Escape key binding stops
            // listening without adding anything, and any source that is not a key binding is
            // rejected.
            keyboardControl.ListenOptions.OnBindingFound = (action, binding) => {
                if (binding == new KeyBindingSource(Key.Escape)) {
                    action.StopListeningForBinding();
                    return false;
                }

                return binding.BindingSourceType == BindingSourceType.KeyBindingSource;
            };

            // Both handlers only log.
            keyboardControl.ListenOptions.OnBindingAdded += (action, binding) => {
                Debug.Log("Binding added... " + binding.DeviceName + ": " + binding.Name);
            };

            keyboardControl.ListenOptions.OnBindingRejected += (action, binding, reason) => {
                Debug.Log("Binding rejected... " + reason);
            };

            return keyboardControl;
        }
    }
}
