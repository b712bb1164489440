/*
 * Animator event type with no behaviour beyond the base AnimatorAiEvent.
 */
using UnityEngine;

public class AnimAiNohurt:AnimatorAiEvent
{

}
