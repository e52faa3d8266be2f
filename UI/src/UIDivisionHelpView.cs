/*
 * A UIBaseView subclass with a view name and empty Start and Update methods.
 */
using UnityEngine;

public class UIDivisionHelpView : UIBaseView
{
    public static string VIEW_NAME = "UIDivisionHelpView";

    void Start () {
		
	}
	
	void Update () {
		
	}
}
