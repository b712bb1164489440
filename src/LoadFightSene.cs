/*
 * Declares an event type that adds nothing to UnityAIEvent.
 */
using UnityEngine;

public class LoadFightSene : UnityAIEvent {
	
}
