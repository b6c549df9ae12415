/*
 * Shows help panels that fade in, dismiss themselves on tap, and are tracked as seen or unseen.
 * The flags start as all seen, so SetHelp opens nothing until ActivateFirstGame marks all ten
 * unseen and opens panel 0. After that, each panel opens on its first SetHelp and can be reopened
 * through the current position.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HelpCtrl : MonoBehaviour {

    public List<GameObject> helps;
    private int currentPosition;
    [HideInInspector]
    public List<bool> opendFirstHelp;

    private void Awake()
    {
        opendFirstHelp = Enumerable.Repeat(true, 10).ToList();
    }

    void Start()
    {

        foreach (var go in helps)
        {
            if (go != null)
            {
                // Both lambdas capture this copy, so each listener fades and hides its own panel.
                var g = go;
                go.GetComponent<Button>().onClick.AddListener(() =>
                {
                    var sequence = DOTween.Sequence();
                    sequence.Append(g.GetComponent<CanvasGroup>().DOFade(0, 0.5f));
                    sequence.AppendCallback(() => g.SetActive(false));
               });
            }
        }
    }

    public void ActivateFirstGame()
    {
        opendFirstHelp = Enumerable.Repeat(false, 10).ToList();
        OpenHelp(0);
    }

    public void SetHelp(int pos)
    {
        SetCurrentPosition(pos);
        
        // pos must be below 10, the size of the flag list, and must also be a valid index into
        // helps.
        if (!opendFirstHelp[pos])
        {
            OpenHelp(pos);
        }
    }

    public void OpenHelp(int menuNum)
    {
        helps[menuNum].SetActive(true);
        helps[menuNum].GetComponent<CanvasGroup>().alpha = 0;
        helps[menuNum].GetComponent<CanvasGroup>().DOFade(1, 1f);
        opendFirstHelp[menuNum] = true;
    }
    
    public void OpenCurrentHelp()
    {   
        SoundManager.instance.PlayButtonSE();
        OpenHelp(currentPosition);
    }

    public void SetCurrentPosition(int pos)
    {
        currentPosition = pos;
    }

}
