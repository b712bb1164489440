using System;

/// <summary>
/// Trigger names of the event scripts. A TriggerSelect value is the trigger times 100 plus the
/// channel, e.g. _事件顺序__2 = 36 * 100 + 2; callers add a channel to the first member of a
/// family, so the channels of a family are numbered from its first member.
/// </summary>
public class ThreadDefine {

	/// <summary>
	/// TriggerPowerManager indexes an array with these values, so they run 0..N-1 without gaps;
	/// values the scripts never name are kept as reserved members.
	/// </summary>
	public enum Trigger {
		Shapeshift = 0,
		Death = 1,
		HitLogic = 2,
		Genius = 3,
		BloodBottle = 4,
		事件触发 = 5,
		选择菜单 = 6,
		输入 = 7,
		连招技能 = 8,
		地图节点事件 = 9,
		解锁英雄 = 10,
		缩略图战斗系统 = 11,
		英雄选择 = 12,
		复活 = 13,
		触摸 = 14,
		窗口消息 = 15,
		购买 = 16,
		全局 = 17,
		升级UI = 18,
		特效触发 = 19,
		死亡流程 = 20,
		攻中逻辑 = 21,
		变身 = 22,
		Reserved23 = 23,
		Reserved24 = 24,
		Reserved25 = 25,
		Reserved26 = 26,
		Reserved27 = 27,
		角色颜色 = 28,
		角色形态 = 29,
		Reserved30 = 30,
		Reserved31 = 31,
		Reserved32 = 32,
		Reserved33 = 33,
		Reserved34 = 34,
		Reserved35 = 35,
		事件顺序 = 36,
	}

	public enum TriggerSelect {
		_BloodBottle__补血 = 400,
		_事件触发__不足 = 500,
		_事件触发__更新 = 501,
		_事件触发__满足 = 502,
		_事件触发__打开 = 503,
		_事件触发__解锁 = 504,
		_事件触发__关闭 = 505,
		_事件触发__完成 = 506,
		_事件触发__水晶不足 = 507,
		_事件触发__体力不足 = 508,
		_事件触发__最大值 = 509,
		_事件触发__天赋升级 = 510,
		_事件触发__结算_增加瓶盖 = 511,
		_事件触发__结算_增加水晶 = 512,
		_事件触发__结算_增加体力 = 513,
		_事件触发__仅是一次_非第一次完成 = 514,
		_事件触发__角色升级 = 515,
		_事件触发__不允许操作 = 516,
		_事件触发__允许操作 = 517,
		_事件触发__仅是一次_第一次完成 = 518,
		_事件触发__通关_第一次 = 519,
		_事件触发__首通关_体力显示 = 520,
		_事件触发__首通关_水晶显示 = 521,
		_事件触发__首通关_瓶盖显示 = 522,
		_事件触发__通关_非第一次 = 523,
		_事件触发__通关_体力显示 = 524,
		_事件触发__通关_水晶显示 = 525,
		_事件触发__通关_瓶盖显示 = 526,
		_事件触发__初始化 = 527,
		_事件触发__扣血 = 528,
		_选择菜单__焦点进入 = 600,
		_选择菜单__焦点离开 = 601,
		_选择菜单__点击 = 602,
		_选择菜单__焦点切换 = 603,
		_选择菜单__已解锁 = 604,
		_选择菜单__刷新 = 605,
		_选择菜单__未解锁 = 606,
		_选择菜单__初始化事件 = 607,
		_选择菜单__摄像机移动开始 = 608,
		_选择菜单__摄像机移动结束 = 609,
		_选择菜单__开始事件 = 610,
		_输入__空 = 700,
		_输入__上 = 701,
		_输入__右 = 702,
		_输入__下 = 703,
		_输入__左 = 704,
		_输入__Back = 705,
		_输入__Start = 706,
		_输入__A_跳 = 707,
		_输入__B_技能 = 708,
		_输入__X_攻击 = 709,
		_输入__Y_补血 = 710,
		_输入__Back_Up = 711,
		_输入__Start_Up = 712,
		_输入__A_Up = 713,
		_输入__B_Up = 714,
		_输入__X_Up = 715,
		_输入__Y_Up = 716,
		_输入__PulseUp = 717,
		_输入__PulseDown = 718,
		_输入__PulseLeft = 719,
		_输入__PulseRight = 720,
		_输入__L = 721,
		_输入__R = 722,
		_输入__L_Up = 723,
		_输入__R_Up = 724,
		_输入__NoLeftRight = 725,
		_连招技能__新解锁 = 800,
		_连招技能__拖曳_放下 = 801,
		_连招技能__手动未解锁 = 802,
		_连招技能__手动已解锁 = 803,
		_连招技能__选择的推荐组_已解锁 = 804,
		_连招技能__选择的推荐组_未解锁 = 805,
		_连招技能__已解锁 = 806,
		_连招技能__未解锁 = 807,
		_连招技能__清空 = 808,
		_连招技能__拖曳_拖起 = 809,
		_连招技能__有卡 = 810,
		_连招技能__无卡 = 811,
		_连招技能__已选择 = 812,
		_连招技能__未选择 = 813,
		_地图节点事件__焦点切换 = 900,
		_地图节点事件__初始化 = 901,
		_地图节点事件__退出战斗 = 902,
		_地图节点事件__进入战斗 = 903,
		_地图节点事件__Boss节点完成 = 904,
		_地图节点事件__新开启 = 905,
		_地图节点事件__进入战斗完成 = 906,
		_地图节点事件__退出战斗完成 = 907,
		_地图节点事件__完成节点 = 908,
		_地图节点事件__显示预览信息 = 909,
		_地图节点事件__隐藏预览信息 = 910,
		_解锁英雄__盖瓶显示 = 1000,
		_解锁英雄__水晶显示 = 1001,
		_解锁英雄__水晶不足 = 1002,
		_解锁英雄__盖瓶不足 = 1003,
		_缩略图战斗系统__进入战斗完成 = 1100,
		_缩略图战斗系统__战斗开始 = 1101,
		_缩略图战斗系统__战斗胜利 = 1102,
		_缩略图战斗系统__战斗失败 = 1103,
		_缩略图战斗系统__战斗结束 = 1104,
		_缩略图战斗系统__重试 = 1105,
		_缩略图战斗系统__进入战斗 = 1106,
		_缩略图战斗系统__退出战斗 = 1107,
		_缩略图战斗系统__退出战斗完成 = 1108,
		_缩略图战斗系统__刷新 = 1109,
		_英雄选择__新解锁装备 = 1200,
		_英雄选择__当前角色已解锁 = 1201,
		_英雄选择__当前角色未解锁 = 1202,
		_英雄选择__已解锁 = 1203,
		_英雄选择__未解锁 = 1204,
		_英雄选择__当前角色未开放 = 1205,
		_英雄选择__新解锁 = 1206,
		_英雄选择__新解锁颜色 = 1207,
		_英雄选择__新升级 = 1208,
		_复活__复活成功 = 1300,
		_复活__死亡 = 1301,
		_复活__活着 = 1302,
		_复活__未解锁 = 1303,
		_复活__所有复活成功 = 1304,
		_复活__接力成功 = 1305,
		_复活__选中_未解锁 = 1306,
		_复活__选中_已触锁_活着 = 1307,
		_复活__选中_已触锁_死亡 = 1308,
		_触摸__点击_左键 = 1400,
		_触摸__教程点击 = 1401,
		_窗口消息__确认 = 1500,
		_窗口消息__取消 = 1501,
		_购买__成功 = 1600,
		_购买__失败 = 1601,
		_购买__未解锁角色 = 1602,
		_全局__进入战斗 = 1700,
		_全局__退出战斗 = 1701,
		_全局__android = 1702,
		_全局__怪物死亡 = 1703,
		_升级UI__解锁 = 1800,
		_升级UI__升级 = 1801,
		_升级UI__瓶盖不足 = 1802,
		_特效触发__发射器 = 1900,
		_死亡流程__死亡1 = 2000,
		_攻中逻辑__有效击中 = 2100,
		_变身__新身体完成 = 2200,
		_角色颜色__原色 = 2800,
		_角色形态__原形 = 2900,
		_角色形态__无 = _角色形态__原形,				//无形态即原形
		_事件顺序__0 = 3600,
		_事件顺序__1 = 3601,
		_事件顺序__2 = 3602,
	}

	//天赋
	public enum GeniusEnum {
		_增加HP上限,
		_增加攻击力,
		_提高血瓶的回复量,
		_增加血瓶数量,
		_增加瓶盖掉落数量,
		_增加礼包掉落概率,
		_增加获得经验值,
		_击杀敌人回复生命值,
		_击中敌人有机率回复生命值,
		_毎五秒回复少量生命值,
		_HP满的时候提高攻击力,
		_频死的时候提高攻击力,
		_增加移动速度,
		_增加攻击速度,
	}

	public static void TriggerSelectToTriggerData(TriggerSelect select, out Trigger trigger, out int channel) {
		trigger = (Trigger)((int)select / 100);
		channel = (int)select % 100;
	}

	/// <summary>
	/// Unknown names give a value that is no member, which no thread handles.
	/// </summary>
	public static Trigger GetTriggerForName(string name) {
		if (Array.IndexOf(Enum.GetNames(typeof(Trigger)), name) == -1) {
			return (Trigger)(-1);
		}
		return (Trigger)Enum.Parse(typeof(Trigger), name);
	}

	/// <summary>
	/// The channel is the one whose TriggerSelect member is named _Trigger__channelName; -1 when
	/// there is none.
	/// </summary>
	public static int ChannelForName(Trigger trigger, string channelName) {
		string name = "_" + trigger + "__" + channelName;
		if (Array.IndexOf(Enum.GetNames(typeof(TriggerSelect)), name) == -1) {
			return -1;
		}
		return (int)(TriggerSelect)Enum.Parse(typeof(TriggerSelect), name) % 100;
	}
}
