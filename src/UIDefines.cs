using ALTAVEX.UI;
using UnityEngine;

/// <summary>
/// Event IDs are grouped into numeric ranges by feature. Each ID must be unique, because a channel
/// keys its observers by ID.
/// </summary>
public static class UIEventID
{
	public const int TEST = 1; 					// 测试
    public const int TEST2 = 2; 					// 测试

	//=======================================弹框100=======================================
	public const int ADD_COMMON_TIPS = 101; 					// 弹出通用跑马灯提示界面

	public const int MSG_BOX_ONLY_OK = 111; 					// 弹出通用全局提示界面，相应界面关闭
	public const int MSG_BOX_ONLY_OK_NO_CLOSE = 112; 			// 弹出通用全局提示界面，相应界面不关闭
	public const int MSG_BOX_OK_CANCEL = 113; 					// 弹出通用按钮按钮界面，相应界面关闭
	public const int MSG_BOX_OK_CANCEL_NO_CLOSE = 114; 			// 弹出通用按钮按钮界面，相应界面不关闭

	//=======================================关卡1000===============================
	public const int AFTER_START_LEVEL = 1001; 			    	// 进入关卡
	/// <summary>
	/// This ID is outside the 1000 range its heading names, so the headings do not strictly bound
	/// the values under them.
	/// </summary>
	public const int STOP_LEVEL = 9901;     				    // 关卡停止
	
	//=======================================棋盘10000===============================
	public const int DEPLOY_CHESS = 10001;						// 布置棋子
	public const int SWITCH_PREPARE_CHESS = 10002;				// 切换订阅棋子
	public const int WITHDRAW_CHESS = 10003;					// 撤回棋子

	//=======================================商店界面10100===========================
    public const int AFTER_EXP_CHANGED = 10100; 			    // 经验改变之后
	public const int BUY_CHESS_SUCCEED = 10101; 				// 购买棋子
	public const int REFRESH_SHOP = 10102;						// 刷新商店
	public const int SELL_PREPARE_CHESS = 10103;				// 出售棋子（准备区）
	public const int SELL_BATTLE_CHESS = 10104;					// 出售棋子（作战区）
	public const int BUY_BLESS_SUECCEED = 10105; 				// 购买祝福卡
	/// <summary>
	/// This value is out of order with its neighbours but does not collide with any of them.
	/// </summary>
	public const int ENTITY_AFTER_BLESS_INTVARIABLE1_CHANGED = 10113;	// 棋子影响完祝福卡后
	public const int AFTER_PLAYER_LVUP = 10106; 			    // 玩家升级
	public const int FREE_SHOP_REFRESH_COUNT_CHANGED = 10107; 	// 免费商店次数改变
	public const int AFTER_CHANGE_PRICE_DELTA = 10108; 			// 改变价格差
	public const int AFTER_BATTLE_CHESS_CAPACITY_CHANGED = 10109; 			// 战斗区棋盘携带容量改变
    
	//=======================================升星界面10200==========================
	public const int STAR_UP_FINISH = 10201; 				 	// 在等级界面升级完成

    //=======================================Battle11000==========================
	public const int START_FIGHT = 11001;					    // 开始战斗
	public const int STOP_FIGHT = 11003;						// 结束战斗

    //=======================================阶段11100===========================
	public const int PHASE_START = 11099; 		                // 阶段开始之前
	public const int BEFORE_PHASE_STOP = 11100; 		        // 阶段结束之前
	public const int AFTER_PHASE_STOP = 11101; 		            // 阶段结束之后

	public const int PREPARE_PHASE_START = 11102;               // 备战阶段开始
	public const int BLESS_PHASE_START = 11104;					// 祝福阶段开始

	public const int AFTER_APPLY_BLESS = 11105; 		        // 在应用祝福之后
	public const int AFTER_CHOOSE_BLESS = 11106; 		        // 在选择祝福之后
	public const int AFTER_UPDATE_BLESS = 11107; 		        // 在祝福状态改变之后
	public const int AFTER_USE_BLESS = 11108; 		            // 在使用祝福之后



    //=======================================游戏逻辑11200===========================
	public const int AFTER_MONEY_CHANGED = 11201; 				// 金币变化

    //=======================================Entity12000===========================
	public const int ENTITY_BORN = 12001;                       // Entity出生
	public const int ENTITY_ACTIVE = 12002;                     // Entity激活
	public const int ENTITY_REVIVE = 12005;                     // Entity复活
	public const int ENTITY_LVUP = 12006; 					    // Entity升级

	public const int ENTITY_HP_CHANGE = 12101; 					// Entity血量改变
}

/// <summary>
/// 渲染层
/// </summary>
public enum EViewLayers
{
    /// <summary>
    /// UI底层
    /// </summary>
	UIBottom,
    /// <summary>
    /// UI背景层
    /// </summary>
	UIBackground,
    /// <summary>
    /// UI默认层
    /// </summary>
	UIDefault,
    /// <summary>
    /// UI弹框层
    /// </summary>
	UIPopup,
    /// <summary>
    /// UI最顶层
    /// </summary>
	UITopmost,
    /// <summary>
    /// UI画面特效层
    /// </summary>
	UIScreenEffect,
}

/// <summary>
/// The states of a view, listed in the order it moves through them.
/// </summary>
public enum EViewStatus
{
	Initial,
	Opening,
	Opened,
	Closed,
}
