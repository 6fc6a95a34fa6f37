/// <summary>
/// Describes one row of item information; itemInfoType chooses how the row is rendered and which
/// fields matter. Each constructor sets the type: the caption-only one leaves it at Basic, the
/// advanced-weapon one fills advancedWeaponData, and the three-string one makes a Comparsion row.
/// EmptyLine is one shared static instance.
/// </summary>
public class ItemInfo
{
	public enum Type
	{
		Basic,
		AdvancedWeapon,
		Comparsion,
		Button,
		EmptyLine,
		Caption,
	}

	public static ItemInfo EmptyLine = new ItemInfo(string.Empty, string.Empty, Type.EmptyLine);
	public Type itemInfoType;

	public string caption, value;
	public AdvancedWeaponData advancedWeaponData;
	public string comparationValue;
	public int comparationResult;
	public OnItemInfoButtonClick onButtonClick;

	public ItemInfo(string fieldCaption)
	{
		caption = fieldCaption;
	}

	public ItemInfo(string fieldCaption, string fieldValue, Type infoType = Type.Basic)
	{
		caption = fieldCaption;
		value = fieldValue;
		itemInfoType = infoType;
	}

	public ItemInfo(string fieldCaption, AdvancedWeaponData advWeaponData)
	{
		itemInfoType = Type.AdvancedWeapon;
		caption = fieldCaption;
		advancedWeaponData = advWeaponData;
	}

	public ItemInfo(string fieldCaption, string fieldValue, string comparedValue)
	{
		caption = fieldCaption;
		value = fieldValue;
		itemInfoType = Type.Comparsion;
		comparationValue = comparedValue;
	}
}
