/*
 * Declares an AI event type that adds no members to UnityAIEvent.
 */
using UnityEngine;

public class ParabolaRoleAi : UnityAIEvent {

}
