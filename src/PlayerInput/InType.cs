/*
 * Serializable list of twelve inputs: four lettered buttons, Back, Start, four directions, L and
 * R.
 */
using System;
using UnityEngine;
using InControl;

namespace PlayerInput
{
	[System.Serializable]
	public enum InType
	{
		ButtonA, ButtonB, ButtonX, ButtonY,
		Back, Start,
		Up, Down, Left, Right,
		ButtonL, ButtonR,
	}
}
