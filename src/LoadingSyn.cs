/*
 * Each frame, copies the static loading progress s_schedule onto an Image fill and a Slider, each
 * of which may be absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingSyn : MonoBehaviour
{
    public Image _image;
    public Slider _slider;
    static public float s_schedule = 0;
    float _value = -1;
    void Start()
    {
        SetValue(0);
    }

    // Update is called once per frame
    void Update()
    {
        SetValue(s_schedule);
    }

    void SetValue(float v)
    {
        // Only increases are applied, so the bar never moves backwards. _value starts at -1 so
        // that the first SetValue(0) always shows.
        if (v > _value)
        {
            _value = v;
            if (_image)
            {
                _image.fillAmount = v;
            }
            if (_slider)
            {
                _slider.value = v;
            }
        }
    }
}
