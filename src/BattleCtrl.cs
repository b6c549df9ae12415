/*
 * Appends each battle message as a new line to the log label.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleCtrl : MonoBehaviour
{
    public Text log;

    public void PrintLog(string text)
    {
        log.text += text + "\n";
    }
}
