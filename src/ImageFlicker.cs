/*
 * Gives an Image a locked look with a dim material and colour. OpenEffect runs as a coroutine that
 * flickers the image, drops the material and then marks the given CoroutineState done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageFlicker : MonoBehaviour
{
    public Image _image;
    public Material _未解锁;
    public int _闪次数 = 10;
    public float _间时间 = 0.2f;
    void Awake()
    {
        _image = GetComponent<Image>();
    }

    public void CloseEffect()
    {
        _image.material = _未解锁;
        _image.color = new Color(60 / 255.0f, 60 / 255.0f, 60 / 255.0f);
    }

    public IEnumerator OpenEffect(CoroutineState state)
    {

        // Each pass waits twice _间时间 of unscaled real time. With the defaults that is 10 × 0.4 = 4
        // seconds, and Time.timeScale does not affect it.
        for (int i = 0; i != _闪次数; ++i)
        {
            _image.color = new Color(60 / 255.0f, 60 / 255.0f, 60 / 255.0f);
            yield return new WaitForSecondsRealtime(_间时间);
            _image.color = new Color(1, 1, 1);
            yield return new WaitForSecondsRealtime(_间时间);
        }
        _image.material = null;
        state.Done = true;
    }
}
