/*
 * Swaps in default keyboard bindings in memory only; unlike InputManage.Clear, it does not save
 * them.
 */
using UnityEngine;
using PlayerInput;

public class ResetPlayerInputConfiguration : MonoBehaviour {
	public void Rest(){
		InputManage.Singleton._keyboardInput = KeyboardInput.CreateWithDefaultBindings();
	}
}
