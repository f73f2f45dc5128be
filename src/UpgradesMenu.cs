/*
 * Runs a menu that spends upgrade points on two one-time upgrades, equipment and weapon. Opening
 * the menu slows time instead of pausing it. Each purchase checks its flag and the point count,
 * changes player or enemy stats, and plays a LeanTween scale whose completion callback swaps in
 * the upgraded labels. A coroutine pulses the border colour forever, and the border is hidden once
 * no points remain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class UpgradesMenu : MonoBehaviour
{
    public RectTransform[] upgradeText = new RectTransform[2];
    public GameObject[] upgradeTextEnable = new GameObject[2];
    public GameObject[] upgradedText = new GameObject[4];
    public bool gameIsUpgrade, equipmentUpgrade, weaponUpgrade;
    public GameObject upgradeMenuUI;
    public Color upgradedColor;
    public Material repairMaterialColor;
    public Text upgradePointText;
    public float upgradeAnimSpeed;
    public Animator[] repairAnimSpeed;
    public float transitionSpeed;
    public int UpgradePoint;
    public int damageToEnemy = 10;
    public bool testingUpgrade;
    public GameObject border;

    void Start()
    {
        equipmentUpgrade = false;
        weaponUpgrade = false;
        // In test mode play starts with 2 points, which is enough to buy both upgrades; otherwise
        // it starts with 0.
        if (!testingUpgrade)
        {
            UpgradePoint = 0;
            UpgradePointToText();
        }
        else
        {
            UpgradePoint = 2;
            UpgradePointToText();
            
        }
        // Setting grey here means the repair material shows the un-upgraded colour until
        // EquipmentUpgrade recolours it.
        repairMaterialColor.color = Color.grey;
        StartCoroutine(BlueSplashe());
    }

    public void Upgrade()
    {
        gameIsUpgrade = true;
        upgradeMenuUI.SetActive(true);
        // Time runs at 1% instead of stopping, so scaled-time waits, such as the one-second waits
        // in BlueSplashe, last about 100 real seconds while the menu is open.
        Time.timeScale = 0.01f;
    }

    public void ResumeFromUpgrade()
    {
        gameIsUpgrade = false;
        upgradeMenuUI.SetActive(false);
        Time.timeScale = 1f;
    }

    public void EquipmentUpgrade()
    {
        if(!equipmentUpgrade && UpgradePoint > 0)
        {
            // Requires an object tagged Player that has a TaskInput. For example, addScore 4
            // becomes 6 and taskBarSpeed 1 becomes 2, applied only once because the flag blocks
            // repeats.
            TaskInput task = GameObject.FindGameObjectWithTag("Player").GetComponent<TaskInput>();
            task.taskBarSpeed = (task.taskBarSpeed) * 2f;
            task.addScore = (task.addScore) * 1.5f;
            equipmentUpgrade = true;
            UpgradePoint -= 1;
            UpgradePointToText();
            LeanTween.scale(upgradeText[0], new Vector3(0.25f, 0.3f, 0f), transitionSpeed).setEase(LeanTweenType.easeInOutBack).setOnComplete(UpgradedEquipment);
            for (int i = 0; i < 3; i++)
            {
                repairAnimSpeed[i].SetFloat("RepairSpeed", upgradeAnimSpeed);
            }
            repairMaterialColor.color = upgradedColor;
        }
        // This check runs even when nothing was bought, so pressing the button with 0 points hides
        // the border.
        if (UpgradePoint <= 0) { SetActiveFalseBorder(); }
    }

    public void WeaponUpgrade()
    {
        if (!weaponUpgrade && UpgradePoint > 0)
        {
            // With the default value, damage goes from 10 to 20, and it rises only once.
            damageToEnemy += 10;
            weaponUpgrade = true;
            UpgradePoint -= 1;
            UpgradePointToText();
            LeanTween.scale(upgradeText[1], new Vector3(0.25f, 0.3f, 0f), transitionSpeed).setEase(LeanTweenType.easeInOutBack).setOnComplete(UpgradedWeapon);
        }
        // Runs on every press, whether or not anything was bought, and re-sends the current damage
        // value.
        UpdateDamage();
        if (UpgradePoint <= 0) { SetActiveFalseBorder(); }
    }

    public void UpdateDamage()
    {
        // Only active enemies that carry the Enemy tag at this moment receive the value, and each
        // of them must have an Enemy component.
        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
        foreach(GameObject enemy in enemys)
        {
            enemy.GetComponent<Enemy>().damageToEnemy = damageToEnemy;
        }
    }

    void UpgradedEquipment()
    {
        // Called when the equipment scale tween finishes. Equipment uses upgradedText slots 0 and
        // 2, weapon uses 1 and 3, and these label tweens take a fifth of transitionSpeed.
        upgradeTextEnable[0].SetActive(false);
        upgradedText[0].SetActive(true);
        LeanTween.scale(upgradedText[0], new Vector3(0.16f, 0.22f, 0.24f), transitionSpeed / 5).setEase(LeanTweenType.easeInOutBack);
        upgradedText[2].SetActive(true);
        LeanTween.scale(upgradedText[2], new Vector3(0.36f, 0.38f, 0.24f), transitionSpeed / 5).setEase(LeanTweenType.easeInOutBack);
    }

    void UpgradedWeapon()
    {
        upgradeTextEnable[1].SetActive(false);
        upgradedText[1].SetActive(true);
        LeanTween.scale(upgradedText[1], new Vector3(0.16f, 0.22f, 0.24f), transitionSpeed / 5).setEase(LeanTweenType.easeInOutBack);
        upgradedText[3].SetActive(true);
        LeanTween.scale(upgradedText[3], new Vector3(0.39f, 0.32f, 0.24f), transitionSpeed / 5).setEase(LeanTweenType.easeInOutBack);
    }

    public void UpgradePointToText()
    {
        upgradePointText.text = UpgradePoint.ToString("0");
    }

    IEnumerator BlueSplashe()
    {
        Image borderImage = border.GetComponent<Image>();
        // Red falls from 255 to 0 over one second and then rises back, with green, blue and alpha
        // fixed at 255, so the border cycles from white to cyan and back every two seconds.
        while (true)
        {
            LeanTween.value(border, 1f, 0f, 1).setOnUpdate((float val) => {
                Color c = new Color32((byte)(val * 255), 255, 255, 255);
                borderImage.color = c;
            });
            yield return new WaitForSeconds(1.0f);
            LeanTween.value(border, 0f, 1f, 1).setOnUpdate((float val) => {
                Color c = new Color32((byte)(val * 255), 255, 255, 255);
                borderImage.color = c;
            });
            yield return new WaitForSeconds(1.0f);
        }
    }

    public void SetActiveFalseBorder()
    {
        border.SetActive(false);
    }

    public void SetActiveTrueBorder()
    {
        border.SetActive(true);
    }
}
