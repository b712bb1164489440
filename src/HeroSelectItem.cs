/*
 * One slot of the hero row: matched to a define by _heroName, filled through _heroDataInfo and
 * focused at _focusPos.
 */
using UnityEngine;

	public class HeroSelectItem : MonoBehaviour
	{
		public HeroSelect.HeroDataInfo _heroDataInfo;

		public Transform _focusPos;

		public string _heroName;

		public bool _未开放;

		private void Start()
		{
		}

		private void Update()
		{
		}
	}
