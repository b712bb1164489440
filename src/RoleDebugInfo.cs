/*
 * Holds text fields plus cached last level and attack values. Start and Update have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleDebugInfo : MonoBehaviour
{
    public Text _等级;
    public Text _攻击力;

    public RectTransform _followTransform;
    int _lastLevel = -1;
    float _lastAttack = -1;

    void Start()
    {

    }

    void Update()
    {
    }
}
