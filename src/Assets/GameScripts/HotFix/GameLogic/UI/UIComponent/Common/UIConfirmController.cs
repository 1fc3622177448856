/*
 * Shows a modal confirmation prompt whose positional argument list holds the message, then an
 * optional confirm callback, then an optional cancel callback, all read in Init before the view
 * exists. OnOpen binds the view and wires the buttons. Confirm runs its callback, while the cancel
 * and mask buttons share the cancel path, and both paths close the window afterwards.
 */
using System;
using System.Collections.Generic;
using UI;

public class UIConfirmController : UILayerController
{
    private UIConfirmView _view;
    private string _infoStr;
    private Action _confirmClick;
    private Action _cancelClick;

    protected UIConfirmController(List<object> arguments) : base(arguments)
    {
    }

    protected override void Init()
    {
        base.Init();
        _prefabPath = "UIConfirmView";

        // Arguments are read in order, and any missing trailing ones stay null; for example, a
        // two-item list sets the message and the confirm action but leaves the cancel action null,
        // which the ?.Invoke calls tolerate.
        var count = _arguments.Count;
        if (count < 1)
        {
            return;
        }

        _infoStr = (string)_arguments[0];
        if (count < 2)
        {
            return;
        }

        _confirmClick = (Action)_arguments[1];
        if (count < 3)
        {
            return;
        }

        _cancelClick = (Action)_arguments[2];
    }

    public static UIConfirmController CreateWindow(List<object> arguments)
    {
        return new UIConfirmController(arguments);
    }


    public override void OnOpen()
    {
        base.OnOpen();
        _view = _viewObj.GetComponent<UIConfirmView>();
        _view.InitView();
        _view.SetInfoString(_infoStr);

        _view.ConfirmBtn.SetClick(OnConfirmClick);
        _view.CancelBtn.SetClick(OnCancelClick);
        _view.MaskBtn.SetClick(OnCancelClick);
    }

    private void OnConfirmClick()
    {
        _confirmClick?.Invoke();
        CloseSelf();
    }

    private void OnCancelClick()
    {
        _cancelClick?.Invoke();
        CloseSelf();
    }
}
