using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// AnimationTrigger的类型说明因此文件生成
	/// </summary>

	public enum Trigger
	{
		/// AnimationTrigger的类型 - 点击播放
		OnClick,

		/// AnimationTrigger的类型 - 悬浮界面时播放
		OnHover,

		/// AnimationTrigger的类型 - 按住时播放
		OnPress,

		/// AnimationTrigger的类型 - 悬浮界面时强制播放
		OnHoverTrue,

		/// AnimationTrigger的类型 - 悬浮界面且强制不播放
		OnHoverFalse,

		/// AnimationTrigger的类型 - 按住界面时强制播放
		OnPressTrue,

		/// AnimationTrigger的类型 - 按住界面时强制不播放
		OnPressFalse,

		/// AnimationTrigger的类型 - 强制播放
		OnActivate,

		/// AnimationTrigger的类型 - 强制正播
		OnActivateTrue,

		/// AnimationTrigger的类型 - 强制倒播
		OnActivateFalse,

		/// AnimationTrigger的类型 - 双击播放
		OnDoubleClick,

		/// AnimationTrigger的类型 - 界面选择时播放
		OnSelect,

		/// AnimationTrigger的类型 - 界面选择时正播
		OnSelectTrue,

		/// AnimationTrigger的类型 - 界面选择时倒播
		OnSelectFalse,
	}
}
