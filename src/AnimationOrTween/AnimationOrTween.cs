using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Events that can start an animation or tween.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	};

	/// <summary>
	/// Animation direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are signed so they can serve as a play direction multiplier.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Possible conditions for disabling on finish.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signed to mirror Direction, so a finished direction can be compared against this value.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Conditional evaluation for objects that are currently disabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Applies only to objects that are currently disabled.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
