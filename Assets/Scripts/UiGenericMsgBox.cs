using System;
using UnityEngine;

/// <summary>
/// Controls Generic Pop-up Message Box
/// </summary>
public class UiGenericMsgBox : UiInterface
{
    public void SetText(String inText, Boolean interactive)
    {
        UiText txtDialog = (UiText)FindItem("TxtDialog");
        txtDialog.SetText(inText);
        txtDialog.SetInteractive(interactive);
    }
}
