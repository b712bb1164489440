/*
 * Base for scene-load progress listeners; subclasses override Progress, which does nothing here.
 */
using UnityEngine;

public class UAiLoadSceneCallBack : MonoBehaviour
{

    public virtual void Progress(float progress)
    {

    }
}
