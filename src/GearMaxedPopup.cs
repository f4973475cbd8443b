/*
 * Popup that runs a caller-supplied action when its OK button is clicked. A null action is
 * skipped.
 */
using System;
using UnityEngine;

public class GearMaxedPopup : GUI3DPopup
{
    public class GearMaxedPopupParameters : GUI3DPopupParameters
    {
        public System.Action callback;

        public GearMaxedPopupParameters(System.Action callback)
        {
            this.callback = callback;
        }
    }

    private System.Action callback;
    
    protected override void OnAwake()
    {
        base.OnAwake();
        OkButton.onClick.AddListener(OnClosePopup);
    }

    protected override void OnPopupInit(GUI3DPopupParameters parameters)
    {
        base.OnPopupInit(parameters);
        // Parameters of any type other than GearMaxedPopupParameters make this cast throw.
        callback = ((GearMaxedPopupParameters)parameters).callback;
    }

    void OnClosePopup()
    {
        if(callback != null)
        {
            callback();
        }
    }
}
