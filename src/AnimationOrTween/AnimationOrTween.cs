namespace AnimationOrTween
{
	/// <summary>
	/// 0 = OnClick, 1 = OnHover, 2 = OnPress, 3 = OnHoverTrue, 4 = OnHoverFalse, 5 = OnPressTrue, 6 = OnPressFalse.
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
	}

	/// <summary>
	/// Used for specifying the direction of the tween.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Signed values: Reverse is -1 and Forward is +1, with Toggle at zero between them.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Used for enabling or disabling the collider after it has finished tweening.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same -1, 0, +1 numbering as Direction.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Used for specifying what happens when the tweening animation is disabled.
	/// You can either do nothing, or enable it and then play.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
