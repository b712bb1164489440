// Stand-in for the InControl input library: its manager component (InControlManager), which the game
// instantiates from the prefab "android/AndroidInControl". It updates the action sets every frame;
// deactivating its GameObject turns pad input off.
using UnityEngine;

namespace InControl
{
	public class InControlManager : MonoBehaviour
	{
		static InControlManager s_instance;

		public static InControlManager Instance
		{
			get { return s_instance; }
		}

		void Awake()
		{
			if (s_instance != null && s_instance != this)
			{
				Destroy(gameObject);
				return;
			}
			s_instance = this;
			DontDestroyOnLoad(gameObject);
		}

		void Update()
		{
			InputManager.UpdatePlayerActionSets();
		}
	}
}
