/*
 * Groups the game's shared enums and one string constant under one class, so callers write
 * GameEnum.X for AI data indices, input directions, facing, factions, node task states and trigger
 * sources.
 */
using System;
using System.Xml.Serialization;

public class GameEnum {
	
	public static string s_catchPos		= "CatchPos";
	
	public enum AiDataIndex{
		/// <summary>
		/// The indices follow on from None = 255: AnimatorStateHash is 256 and the next four run
		/// 257 to 260.
		/// </summary>
		None = 255,
		AnimatorStateHash 		= 256	,
		AnimatorEndMethod 			,
		AnimatorResetPlay			,
		AnimatorHasEndStateId		,
		AnimatorLayer				,
	}
	
	public enum CollideGroupDataIndex{
		My		,
		Other	,
		AnimAI,
		HitDirection,
	}
	
	public enum SystemUserDataIndex{
		OnFloor = 1000,
	}
	
	public enum BaseField{				//fields 基本属性效果器
		HP = 10000,
	}
	
	//编辑器只选择方向控制
	[Serializable]
	public enum DirectionBit{			//摇杆方向数据
		None = 0,
		/// <summary>
		/// Single bits so directions combine; Up | Right is 9.
		/// </summary>
		Up = 1 << 0,
		Down = 1 << 1,
		Left = 1 << 2,
		Right = 1 << 3,
	}
	
	public enum Direction{			//强制输入方向数据，一切底层数据位计算不用由编辑器输入
		Left,
		Up,
		Right,
		Down,
		None,
	}
	
	public enum Face{				//面向数据
		FaceRight,
		FaceLeft,
		/// <summary>
		/// Right is an alias with the same value as FaceRight.
		/// </summary>
		Right = FaceRight,
	}
	
	public static class face{
		public const Face right = Face.FaceRight;
	}
	
	public enum Faction{			//阵营数据
		neutral,
		Hero,
		monster,
	}
	
	[Serializable]
	public enum HitDirection{			//攻击击飞的方向
		None,							//默认四个方向
		AttackFace ,					//攻击面向
		AttackFaceReverse,				//攻击面相反
	}
	
	[Serializable]
	public enum Touch{
		MoveUp,
		Move,
		MoveDown,
		Move0xF,
		Skill01,
		Skill02,
		Skill0xFF,
		None,
	}
		
	public enum NodeTaskState{
		Unknown , Explore , Complete ,
		/// <summary>
		/// close equals Unknown (0), so both names test the same state.
		/// </summary>
		close = Unknown,
	}
	
	public enum SetSolidFlag{
		Up = 1 << 0,
		Down = 1 << 1,
		Left = 1 << 2,
		Right = 1 << 3,
	}
	
	public enum ShapeShiftFace{
		Self,
		Old,
		Event,
	}
	
	public enum SelectObjFlag{
		Self,
		Event,
	}
	
	public enum ParameterIndex{
		/// <summary>
		/// Negative values keep these indices apart from ordinary non-negative ones.
		/// </summary>
		ParameSource = -11,
		Operator = -12,
		Value = -13,
	}

	public enum TriggerSource{
		Hit,
		Collider,
		Input,
		Event,
		Animator,
		Effect,
		UI,
		Attack,
		Shapeshift,
	};
	
};
