/*
 * Steps the attached particle system by hand using real elapsed time, so the effect keeps playing
 * when Time.timeScale is zero or changed; OnEnable resets the timestamp so that disabled time is
 * skipped.
 */
using UnityEngine;

public class UiEffectCtrl : MonoBehaviour
{

    float _lastTime;
    ParticleSystem _particle;
    void OnEnable()
    {
        _particle = GetComponent<ParticleSystem>();
        _lastTime = Time.realtimeSinceStartup;
    }
    // Update is called once per frame
    void Update()
    {
        float passTime = Time.realtimeSinceStartup - _lastTime;

        if (_particle != null)
        {
            _particle.Simulate(passTime,true,false);
        }

        _lastTime = Time.realtimeSinceStartup;
    }
}
