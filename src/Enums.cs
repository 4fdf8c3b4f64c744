public enum PopUpState { NONE, SETTINGS, LEVELSTART, HEARTSHOP, SHOP, HELP, CHARACTER, QUIT }

public enum LevelButtonState { DISABLED, ACTIVE, DONE }

/// <summary>
/// Order matters: index i of LevelShop.menuBooster and of Level.booster.
/// </summary>
public enum BoosterType { TRAJECTORY, ALLCOLORS, ATOMBOMB, BOMB, LINEBOMB, PACMAN }

public enum BigMonsterType { NORMAL, LONG }

public enum AnimationType { SCALE, ALPHA }

public enum STORE { GOOGLEPLAY, SLIDEME }

/// <summary>
/// Cast from the [Leveltype] int of a level file.
/// </summary>
public enum LevelType { NORMAL, MOVING }
