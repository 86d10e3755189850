using System;
using System.Reflection;

[Serializable]
public class UiItemInfo : UiItemInfoC
{
	public UiItemInfoC[] _ChildItems = null;

	// Copies every field, with a tooltip and children of its own, so a duplicate can be changed alone.
	public void CopyData(UiItemInfoC inData)
	{
		CopyFields(inData, this);
		UiItemInfo info = inData as UiItemInfo;
		if (info == null || info._ChildItems == null)
			return;
		_ChildItems = new UiItemInfoC[info._ChildItems.Length];
		for (int i = 0; i < _ChildItems.Length; i++)
		{
			_ChildItems[i] = new UiItemInfoC();
			CopyFields(info._ChildItems[i], _ChildItems[i]);
		}
	}

	static void CopyFields(UiItemInfoC inFrom, UiItemInfoC inTo)
	{
		foreach (FieldInfo field in typeof(UiItemInfoC).GetFields())
			field.SetValue(inTo, field.GetValue(inFrom));
		inTo._ToolTip = inFrom._ToolTip.Copy();
	}
}
