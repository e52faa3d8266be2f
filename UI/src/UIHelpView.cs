/*
 * A UIBaseView subclass that adds only its VIEW_NAME string.
 */
using UnityEngine;

public class UIHelpView : UIBaseView
{
    public static string VIEW_NAME = "UIHelpView";
}
