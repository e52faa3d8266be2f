/*
 * Sets a dropdown's selected index, copies that option's text into the caption, and returns the
 * option.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;

public static class DropdownExtends
{
    public static Dropdown.OptionData UpdateValue(this Dropdown dropdown, int value)
    {
        dropdown.value = value;
        var option = dropdown.options[value];
        dropdown.captionText.text = option.text;
        return option;
    }
}
