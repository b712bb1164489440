/*
 * Declares an event type with no overrides, so it keeps UnityAIEvent's base behaviour.
 */
using UnityEngine;
using System.Xml.Serialization;

public class UAiClearMusic : UnityAIEvent
{
}
