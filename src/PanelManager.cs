/*
 * Shows a panel by activating it and restarting its Animator from the default state; closing fires
 * the Play trigger, and AE_ClosePanel disables the Animator and hides the object.
 */
using UnityEngine;

public class PanelManager : MonoBehaviour
{
    public void OpenPanel(Animator _anim)
    {
        _anim.gameObject.SetActive(true);
        _anim.Rebind();
        _anim.enabled = true;
    }

    public void ClosePanel(Animator _anim)
    {
        if (_anim.enabled)
        {
            _anim.SetTrigger("Play");
        }
    }

    public void AE_ClosePanel()
    {
        Animator anim = GetComponent<Animator>();
        anim.enabled = false;
        gameObject.SetActive(false);
    }
}
