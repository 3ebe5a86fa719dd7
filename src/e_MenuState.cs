/// <summary>
/// Menu stage names; StaticVariables.enum_MenuState starts as None.
/// </summary>
public enum e_MenuState
{
	None,
	Menu,
	LevelSelection,
	Pause,
	Gameplay
}
