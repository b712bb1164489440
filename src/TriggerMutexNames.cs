/*
 * Unity component that holds a serialized, inspector-editable array of name strings.
 */
using UnityEngine;

public class TriggerMutexNames : MonoBehaviour
{
    public string[] _names;
}
