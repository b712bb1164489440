/*
 * Visual for one role in the select row, with its icon and level text; SetHide parks it at x
 * -10000 or returns it to the world origin.
 */
using UnityEngine;

	public class HeroSelectBottle : MonoBehaviour
	{
		public SpriteRenderer _roleIcon;

		public TextMesh _level;

		public void SetHide(bool h)
		{
			if (h)
			{
				base.transform.position = new Vector3(-10000f, 0f, 0f);
			}
			else
			{
				base.transform.position = new Vector3(0f, 0f, 0f);
			}
		}

		private void Start()
		{
		}

		private void Update()
		{
		}
	}
