/*
 * Copies the string it is given into the countdown panel's text.
 */
using UnityEngine;

public class CountDownAnimation : MonoBehaviour
{
    public GameMenuManager manager;

    public void AE_CountDown(string _value)
    {
        manager.countDownText.text = _value;
    }
}
