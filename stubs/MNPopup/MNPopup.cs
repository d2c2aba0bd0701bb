// Stand-in for the native popup plug-in's MNPopup: the popup prints and stays up until the host
// presses one of its actions (Choose) or dismisses it (Dismiss).
using System;
using System.Collections.Generic;

public class MNPopup
{
    public delegate void MNPopupAction();

    /// <summary>The popup that is up, or null.</summary>
    public static MNPopup current;
    public readonly string title, message;
    public readonly Dictionary<string, MNPopupAction> actions = new Dictionary<string, MNPopupAction>();
    MNPopupAction dismissListener;

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void AddAction(string title, MNPopupAction action) => actions[title] = action;

    public void AddDismissListener(MNPopupAction action) => dismissListener = action;

    public void Show()
    {
        current = this;
        Console.WriteLine("Popup: " + title + " / " + message + " / " + string.Join(" | ", actions.Keys));
    }

    /// <summary>Presses the action of that title on the popup that is up.</summary>
    public static void Choose(string title)
    {
        MNPopupAction action = current.actions[title];
        current = null;
        action();
    }

    public static void Dismiss()
    {
        MNPopupAction listener = current.dismissListener;
        current = null;
        listener?.Invoke();
    }
}
