/*
 * Shows a one-button notice with a description and an optional remaining play time, and runs the
 * caller's callback once the user confirms.
 */
using System;
using AppCore.Controllers;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIAntiAddictionHintView : UIBaseView
{
	public const string VIEW_NAME = "UIAntiAddictionHintView";

    [SerializeField]
    private Text _descriptionText;

    [SerializeField]
    private GameObject _remainingTime;

    [SerializeField]
    private Text _remainingTimeText;

	private Action _callback;

	public static void Confirm(string description,bool visibleRemainingTime,Action callback)
	{
        // ShowView's result is cast with as, so a view of another type gives null and the field
        // assignments below throw.
        UIAntiAddictionHintView view = UIViewManager.ShowView(VIEW_NAME) as UIAntiAddictionHintView;
        view._callback = callback;
        view._descriptionText.text = description;
        view._remainingTime.SetActive(visibleRemainingTime);
        // The seconds from AuthController are formatted even when the time row is hidden.
        view._remainingTimeText.text = TimeSpan.FromSeconds(Singleton<AuthController>.Instance.AntiAddictionRemainingTime).ToStringWithUnit();
    }

	public void OnClickComfirm()
	{
		Close();
		if (_callback != null)
		{
			_callback();
		}
	}
}
