/*
 * Sends hint text to whatever handlers subscribe to OnShowHint, and does nothing when none
 * subscribe. An error code equal to EC.Success is dropped without a hint, and any other code is
 * turned into text by EC.ToString.
 */
using UnityEngine;

public static class HintUtility
{
    public delegate void HintAction();
    public delegate void HintAction<T0>(T0 arg);
    public delegate void HintAction<T0, T1>(T0 arg, T1 arg1);
    public delegate void HintAction<T0, T1, T2>(T0 arg, T1 arg1, T2 arg2);
    public delegate void HintAction<T0, T1, T2, T3>(T0 arg, T1 arg1, T2 arg2, T3 arg3);

    public static event HintAction<string> OnShowHint;

    public static void ShowHintAtErrorCode(int ErrorCode)
    {
        if (ErrorCode == Models.EC.Success)
            return;

        if (OnShowHint != null)
            OnShowHint.Invoke(Models.EC.ToString(ErrorCode));
    }

    public static void ShowHint(string HintString)
    {
        if (OnShowHint != null)
            OnShowHint.Invoke(HintString);
    }

    public static void ShowHintAtLanguage(string LanguageKey)
    {
        ShowHint(LanguageKey);
    }
    /// <summary>
    /// The key itself is the format string, so any placeholder such as {2} must have a matching
    /// argument or string.Format throws a FormatException.
    /// </summary>
    public static void ShowHintAtLanguage(string LanguageKey, params object[] args)
    {
        ShowHint(string.Format(LanguageKey, args));
    }
}
