/*
 * Bundles a header, a description and a list of ItemInfo rows for drawing; the parameterless
 * constructor starts with an empty list, and the other stores the given list as is.
 */
using System.Collections.Generic;

public class DrawData
{
	public string header;
	public string description;
	public List<ItemInfo> info;

	public DrawData()
	{
		info = new List<ItemInfo>();
	}

	public DrawData(string dataHeader, string dataDescription, List<ItemInfo> values)
	{
		header = dataHeader;
		description = dataDescription;
		info = values;
	}
}
