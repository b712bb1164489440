/*
 * Base component with empty, overridable OK and Cancel message handlers.
 */
using UnityEngine;
using static ThreadDefine;

public class MessaeCallBack : MonoBehaviour 
{
	public virtual void OK(UnityAI Message){}
	public virtual void Cancel(UnityAI Message){}
}
