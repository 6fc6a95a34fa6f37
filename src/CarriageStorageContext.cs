/*
 * Serializable upgrade catalogue. GetUpgradeInfo turns an ECarriageUpgrade value into an array
 * index through MathHelper.BitIndexOf and returns the matching UpgradeDescription, or null when
 * the array is too short. Each description also gives a text for each upgrade level.
 */
using System;
using UnityEngine;

[Serializable]
public class CarriageStorageContext
{
	public UpgradeDescription[] upgradeDescriptions = new UpgradeDescription[0];

	public Color upgradeCurrentColor;
	public Color upgradeModifierColor;

	public UpgradeDescription GetUpgradeInfo(ECarriageUpgrade type)
	{
		int intType = (int) type;
		int index = MathHelper.BitIndexOf(intType);
		if (index < upgradeDescriptions.Length)
		{
			return upgradeDescriptions[index];
		}

		return null;
	}
}

[Serializable]
public class UpgradeDescription
{
	public System.Collections.Generic.List<string> levelUpgradeDescription;
	[Multiline]
	public string description;
	public string name;

	public Sprite icon;

	public string GetDescriptionByLevel(int level)
	{
		// A level past the end of the list yields an empty string instead of throwing.
		if(level < levelUpgradeDescription.Count)
		{
			return levelUpgradeDescription[level];
		}
		return string.Empty;
	}
}
