/*
 * Drives the soul-harvest screen: upgrade buttons for structures whose levels live on
 * StructureManager, a harvest button that appears once an hour has passed since
 * GameManager.savedDateTime, and a rewarded-video button on a six-hour cooldown. Update polls both
 * timers every 30 frames and reactivates the buttons. Tapping harvest turns elapsed whole hours
 * into weak, normal and strong souls, resets savedDateTime and saves. Structure levels feed back
 * into the harvest through per-hour bonuses and the mutation chance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;

public class SoulHarvestCtrl : MonoBehaviour
{
    public Text structureNumText;
    public Text structureRareText;
    public List<GameObject> structures;

    public GameObject soulHarvestGO;
    public GameObject videoRewardGO;
    StructureManager structureManager;
    /// <summary>
    /// Starts at 30 so the first Update checks the timers at once instead of waiting 30 frames.
    /// </summary>
    int frameCount=30;

    void Start()
    {
        soulHarvestGO.SetActive(false);
        videoRewardGO.SetActive(false);
        videoRewardGO.GetComponent<Button>().onClick.AddListener(()=>{
            Confirm c = GameManager.instance.Confirmation("观看视频，可获得固定魂数。需要观看吗？\r\r\r\r\r\r");
            c.OK.onClick.AddListener(ViewRewardVideoUnityads);
        });
        structureManager = GameManager.instance.structureManager;
        StructureButtonAddListener();
        DisplayStructureInfo();
    }

    public void StructureButtonAddListener()
    {
        for(int i=0;i<structures.Count;i++)
        {
            // Copied on each iteration so every listener keeps its own structure index; a for
            // loop's variable is shared, so capturing i directly would leave every closure reading
            // its final value.
            int currentPointer=i;
            structures[i].GetComponent<Button>().onClick.AddListener(()=>{
                int currentLevel = structureManager.structureLevels[currentPointer];
                StructureLevelupCosts levelupCost = structureManager.FindLevelupCost(currentLevel);
                // With no cost entry for the current level the dialog shows zero costs; whether
                // the upgrade succeeds is still decided by structureManager.Levelup.
                if(levelupCost ==null)
                {
                    levelupCost = new StructureLevelupCosts();
                    levelupCost.money = 0;
                    levelupCost.weakSoul = 0;
                    
                }
                Confirm c = GameManager.instance.Confirmation("确认升级吗？\n消费金额:\r\r\r\r\r\r\r\r"+levelupCost.money+"\n消耗小魂:"+levelupCost.weakSoul);
                c.OK.onClick.AddListener(()=>{
                    if (!structureManager.Levelup(currentPointer))
                    {
                        GameManager.instance.Nortification("不够魂进行消耗\r\r\r");
                    }
                    // Labels are refreshed and the game saved whether or not the upgrade
                    // succeeded.
                    DisplayStructureInfo();
                    GameManager.instance.Save(false);
                });
            });
        }
    }
    public void DisplayStructureInfo()
    {
        structures[0].GetComponentInChildren<Text>().text = "小魂増加器\nLV:" + GameManager.instance.structureManager.structureLevels[0];
        structures[1].GetComponentInChildren<Text>().text = "中魂増加器\nLv:" + GameManager.instance.structureManager.structureLevels[1];
        structures[3].GetComponentInChildren<Text>().text = "变异器\nLv:" + GameManager.instance.structureManager.structureLevels[3];
    }
    void Update()
    {
        frameCount++;
        if (frameCount < 30)
        {
            return;
        }
        frameCount = 0;
        // Whole minutes on UnbiasedTime's clock since the last harvest; the button is only
        // switched on while hidden, so one already shown is left as it is.
        int elapsedMin = (int)(UnbiasedTime.Instance.Now() - GameManager.instance.savedDateTime).TotalMinutes;
        if(elapsedMin>=60 && !soulHarvestGO.activeInHierarchy)
        {
            soulHarvestGO.SetActive(true);
            soulHarvestGO.GetComponent<Button>().interactable=true;
        }

        int videoElapsedMin = (int)(UnbiasedTime.Instance.Now() - GameManager.instance.seenVideoDateTime).TotalMinutes;
        // The video button needs both a ready rewarded ad and 360 minutes since seenVideoDateTime.
        if (Advertisement.IsReady("rewardedVideo") && videoElapsedMin >= 360 && !videoRewardGO.activeInHierarchy)
        {
            videoRewardGO.SetActive(true);
            videoRewardGO.GetComponent<Button>().interactable = true;
        }
    }

    public void TapSoulHarvest()
    {
        // Interactable is cleared at once so the harvest can't be claimed twice during the
        // three-second shake, after which the button is hidden.
        soulHarvestGO.GetComponent<Button>().interactable =false;
        soulHarvestGO.GetComponentInChildren<ParticleSystem>().startSize = 0;

        soulHarvestGO.GetComponentInChildren<ParticleSystem>().transform.DOShakeRotation(3f,90f,10,90f).OnComplete(()=>{
            soulHarvestGO.SetActive(false);
        });

        int elapsedMin = (int)(UnbiasedTime.Instance.Now() - GameManager.instance.savedDateTime).TotalMinutes;
        GetSoulsFromElapsedMin(elapsedMin);
        // Resetting savedDateTime restarts the 60-minute wait that Update checks.
        GameManager.instance.savedDateTime =UnbiasedTime.Instance.Now();
        GameManager.instance.Save(false);
        
    }
    public void GetSoulsFromElapsedMin(int elapsedMin)
    {
        // Caps accrual at 1440 minutes, so at most 24 hours are paid.
        if(elapsedMin >= 1440)
        {
            elapsedMin = 1440;
        }
        // Integer division drops partial hours: 150 minutes pays 2 hours, and anything under 60
        // pays nothing.
        int hours = elapsedMin / 60;
        int weakSoul = 0;
        int normalSoul = 0;
        int strongSoul = 0;
        for (int i = 0; i < hours; i++)
        {
            // Unity's integer Random.Range excludes its upper bound, so weak souls get 13 to 17
            // per hour plus a fifth of structure 0's level, rounded down; at level 10 that adds 2
            // per hour. Normal souls use structure 1 the same way, while strong souls get no
            // structure bonus.
            weakSoul += Random.Range(13, 18)+GameManager.instance.structureManager.structureLevels[0]/5;
            normalSoul += Random.Range(10, 15)+GameManager.instance.structureManager.structureLevels[1]/5;
            strongSoul += Random.Range(7, 12);
        }
        int mutationMulti = 1;
        int critMulti = 1;
        bool mutated=false;
        bool critical = false;
        // The chance passed is 0.05 plus 0.01 per level of structure 3; when Judge returns true,
        // all three totals are doubled.
        if (ProbabilityCalculator.Judge(0.05+0.01*structureManager.structureLevels[3]))
        {
            mutated = true;
            mutationMulti++;
        }
        int addWeakSoul = weakSoul * mutationMulti;
        int addNormalSoul= normalSoul * mutationMulti;
        int addStrongSoul= strongSoul * mutationMulti * critMulti;
        GameManager.instance.inventoryManager.AddSoulWeak(addWeakSoul);
        GameManager.instance.inventoryManager.AddSoulNormal(addNormalSoul);
        GameManager.instance.inventoryManager.AddSoulStrong(addStrongSoul);
        string nortificationText = "魂获得: 小" + addWeakSoul+" 中"+ addNormalSoul+" 大"+ addStrongSoul;
        if(mutated && critical)
        {
            nortificationText += "\n全+大变异";
        }
        else if(mutated)
        {
            nortificationText += "\n发生变异(魂获得数增加)\r\r";
        }
        else if( critical)
        {
            nortificationText += "\n大变异";
        }
        GameManager.instance.Nortification(nortificationText);
    }
    

    private void ViewRewardVideoUnityads()
    {
        // The button is hidden and the cooldown stamped and saved before the ad runs, so a skipped
        // or failed video still starts the 360-minute wait.
        videoRewardGO.SetActive(false);
        GameManager.instance.seenVideoDateTime = UnbiasedTime.Instance.Now();
        GameManager.instance.Save(false);
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        Advertisement.Show("rewardedVideo", options);
    }
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Only a finished video pays 100 of each soul type; a skip pays nothing.
                GameManager.instance.inventoryManager.AddSoulWeak(100);
                GameManager.instance.inventoryManager.AddSoulNormal(100);
                GameManager.instance.inventoryManager.AddSoulStrong(100);
                GameManager.instance.Nortification("魂获得: 小100 中100 大100");
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                GameManager.instance.Nortification("视频播放失败。确认联网，重启程序再次尝试\r\r\r\r\r\r\r\r\r\r\r\r\r");
                break;
        }
    }
}
