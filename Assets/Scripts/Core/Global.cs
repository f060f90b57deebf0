/// <summary>
/// Game-wide constants and the enums whose values index saved arrays or serve as Unity layer
/// numbers.
/// </summary>
public class Global
{
	public const int MAX_CHARACTER_SLOT = 3;
	public const string REVIEW_URL = "market://details?id=com.example.idlebattle";
}

/// <summary>
/// Values index UserData.asset: Gold 0, Jewel 1, Heart 2.
/// </summary>
public enum AssetType { Gold, Jewel, Heart }

public enum AssetGainReason { HeartRecharge, Gift, AD, Review, Purchase }

public enum StoreBuffType { AutoRestart, GameSpeedUp }

/// <summary>
/// Values index CharacterData.stat, all nine of them.
/// </summary>
public enum StatType { Attack, Vitility, Defence, Evade, Critical, Regen, SpellPower, Haste, Cooltime }

public enum UnitClass { Melee, Range, Magic }

public enum UnitTeam { Ally, Enemy }

/// <summary>
/// Character i of a new user gets UnitID i; None marks an empty slot.
/// </summary>
public enum UnitID { None = -1, Knight, Archer, Wizard }

public enum GameMenu { Stat, Skill, Inventory, PvP, FreeCharge, Store }

public enum PopupType { Purchase1, Purchase2, Purchase3, GameOver, Menu }

public enum PopupAnimationType { Open, Close }

public enum ConfirmPopupType { Gift }

/// <summary>
/// Used as Unity layer numbers by Util.SetLayer.
/// </summary>
public enum LayerType { UI = 5, Popup = 8 }

public enum GamePrefabType { UI }

public enum DictStringType { PvPInfo }
