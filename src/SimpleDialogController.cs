/*
 * Dialog with a message and yes, no and alt buttons that reports the clicked button's type to a
 * callback. Show stores the message, button count and callback. Each click handler calls that
 * callback with its ButtonType value, so Show must run before any click.
 */
using UnityEngine;

public class SimpleDialogController : AutoHideMenuController
{
    public static class ButtonType
    {
        public static readonly int BUTTON_YES = 1;
        public static readonly int BUTTON_NO = 2;
        public static readonly int BUTTON_ALT = 3;
    }

    public delegate void OnClosedFunc(int buttonType);
    OnClosedFunc callback = null;

    public UIButton yesButton;
    public UIButton noButton;
    public UIButton altButton;

    public UILabel messageLabel;

    private int buttonNum;

	// Use this for initialization
	void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
	
	}

    public void Show(string message, int buttonNum, OnClosedFunc callback)
    {
        messageLabel.text = message;
        this.buttonNum = buttonNum;
        this.callback = callback;
    }

    void SetButtonText(int buttonType, string text)
    {
    }


    void OnYesClicked()
    {
        callback(ButtonType.BUTTON_YES);
    }

    void OnNoClicked()
    {
        callback(ButtonType.BUTTON_NO);
    }

    void OnAltClicked()
    {
        callback(ButtonType.BUTTON_ALT);
    }
}
