/*
 * Pause states, starting with Pausing = 0, then UnPausing, Idle and Paused.
 */
using UnityEngine;

namespace TeamUtility.IO.Examples
{
    public enum PauseManagerState
    {
        Pausing = 0,
        UnPausing,
        Idle,
        Paused
    }
}
