/*
 * Applies one operation to the GameObject in parameter 0, picked by the type code in parameter 1.
 * The operations are: activate or deactivate it, edit its position per axis, destroy it, or place
 * it at a Vector3. Parameters 2 to 4 mean different things for each type, and a null object ends
 * the event with no change.
 */
using UnityEngine;

public class UAiComponent : UnityAIEvent {
	public override UAiEventState FirstUpdate( UnityAI unityAI,AiThreadRealTime threadRealTime,DataList parameter,DataList groupParameter ) {
		GameObject submit = (GameObject)parameter[0];
		if( submit == null ) {
			return UAiEventState.ExitEvent;
		}
		
		int type = (int)parameter[1];
		switch( type ) {
			case 0:
				bool active = (bool)parameter[2];
				submit.SetActive( active );
				break;
		// Types 1, 2 and 3 all go to TransformCtrl, which writes only position.
		case 1://坐标位移变更
			TransformCtrl(submit,unityAI,parameter);
			break;
		case 2://缩放位移变更
			TransformCtrl(submit, unityAI, parameter);
			break;
		case 3://旋转位移变更
			TransformCtrl(submit, unityAI, parameter);
			break;
		case 4:
			GameObject.Destroy(submit);
			break;
		case 5:
			submit.transform.position = (Vector3)(parameter[3]);
			break;
		}
		return UAiEventState.ExitEvent;
	}

	//===============================================================================
	//功能:坐标位移变更
	//===============================================================================
	private void TransformCtrl(GameObject g,UnityAI unityAI,DataList dataList)
	{
		// Slot 3 holds the per-axis enable flags, slot 4 the mode (0 set, 1 add, 2 multiply) and
		// slot 2 the amounts. From (2,3,4) with an x amount of 5 and only x enabled, mode 1 gives
		// (7,3,4) and mode 2 gives (10,3,4).
		bool xBool = dataList[3].VectorBool(0);
		bool yBool = dataList[3].VectorBool(1);
		bool zBool = dataList[3].VectorBool(2);

		int xyzType = (int)dataList[4];
		//写入X
		if (xBool)
		{
			float quantity = dataList[2]._vector3V.x;
			// A mode outside 0 to 2 leaves the axis as it was; each enabled axis rewrites position
			// separately, in x, y, z order.
			switch (xyzType)
			{
				case 0:
					g.transform.position = new Vector3(quantity, g.transform.position.y, g.transform.position.z);
					break;
				case 1:
					g.transform.position = new Vector3(g.transform.position.x + quantity, g.transform.position.y, g.transform.position.z);
					break;
				case 2:
					g.transform.position = new Vector3(g.transform.position.x * quantity, g.transform.position.y, g.transform.position.z);
					break;
			}
		}
		//写入y
		if (yBool)
		{
			float quantity = dataList[2]._vector3V.y;
			switch (xyzType)
			{
				case 0:
					g.transform.position = new Vector3(g.transform.position.x, quantity, g.transform.position.z);
					break;
				case 1:
					g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y + quantity, g.transform.position.z);
					break;
				case 2:
					g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y * quantity, g.transform.position.z);
					break;
			}
		}
		//写入z
		if (zBool)
		{
			float quantity = dataList[2]._vector3V.z;
			switch (xyzType)
			{
				case 0:
					g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y, quantity);
					break;
				case 1:
					g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y, g.transform.position.z + quantity);
					break;
				case 2:
					g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y, g.transform.position.z * quantity);
					break;
			}
		}
	}
}
