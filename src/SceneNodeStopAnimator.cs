/*
 * Freezes a scene object and can later unfreeze it. On the first LateUpdate after it is enabled,
 * Stop saves and zeroes the Animator speed, turns on disableInput on InputControlLink and moves
 * the object to layer 0, then the component disables itself. Resume undoes these steps, moves the
 * object to layer 11, switches on any Light, and removes this component. Awake separately clears
 * the BigLevel layer from an attached Light's culling mask.
 */
using UnityEngine;

public class SceneNodeStopAnimator : MonoBehaviour
{

    private float _animatorSpeed;

    private LayerInfo[] _layerInfo;
    public struct LayerInfo
    {
        public int stateHash;
        public float normalizedTime;
    }

    void Awake()
    {
        Light light = this.GetComponent<Light>();
        if (light != null)
        {
            // Only the BigLevel bit is cleared, and every other layer in the mask is kept.
            light.cullingMask = light.cullingMask & ~(1 << LayerMask.NameToLayer("BigLevel"));
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {
        Stop();
        // Disabling right away means Stop runs once per enable, so _animatorSpeed keeps the real
        // speed and is not overwritten by 0 on the next frame.
        this.enabled = false;


    }

    public void Stop()
    {
        Animator animator = this.GetComponent<Animator>();
        if (animator != null)
        {
            // Resume restores the speed saved here.
            _animatorSpeed = animator.speed;
            animator.speed = 0;
        }

        InputControlLink inputControlLink = this.GetComponent<InputControlLink>();

        if (inputControlLink)
        {
           inputControlLink.disableInput = true;
        }
        
        this.gameObject.layer = 0;
    }

    public void Resume()
    {
        Animator animator = this.GetComponent<Animator>();
        if (animator != null)
        {
           animator.speed = _animatorSpeed;
        }

        Light tLight = this.GetComponent<Light>();
        if (tLight)
        {
            tLight.enabled = true;
            // The whole mask is replaced with layer 11 only, which is the same layer the object is
            // moved to below. The mask is not rebuilt from the value Awake adjusted.
            tLight.cullingMask = (1 << 11);
        }
        InputControlLink inputControlLink = this.GetComponent<InputControlLink>();

        if (inputControlLink)
        {
            inputControlLink.disableInput = false;
        }

        this.gameObject.layer = 11;

        // Only this component is destroyed, not the game object, so each Stop/Resume pair happens
        // once per component.
        DestroyObject(this);
    }
}
