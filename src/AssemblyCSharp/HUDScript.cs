/*
 * Keeps the in-game HUD. A gun that fires copies its maximum and used-shot counts here and calls
 * FireBulletButtonPressed, which rewrites the score text and the x-bullets-left text. A gun with
 * nothing left calls startFading, which shows the out-of-bullets popup and fades it out over
 * fadeTime. updateBulletStatus refills by zeroing the current gun's counter and this one.
 */
using UnityEngine;
using System.Collections;

public class HUDScript : MonoBehaviour
{
    public int maxBullets;
    public int counterBullet;
    public TextMesh txtScore;
    public TextMesh txtBullets;
    public GameObject refillPanel;
    public GameObject outOfBulletsPopup;
    public GameObject levelFailPanel;
    public float fadeTime = 1f;

    public void updateHudText()
    {
        txtScore.text = Constant.totalScore + string.Empty;
        txtBullets.text = "x" + (maxBullets - counterBullet);
    }

    public void FireBulletButtonPressed()
    {
        updateHudText();
    }

    public void ShowPanelforBulletRefill()
    {
        refillPanel.SetActive(true);
    }

    public void startFading()
    {
        outOfBulletsPopup.SetActive(true);
        StartCoroutine(fadeOut());
    }

    IEnumerator fadeOut()
    {
        Material mat = outOfBulletsPopup.renderer.material;
        Color c = mat.color;
        // With fadeTime 1 and 0.1 s frames, alpha steps through 1, 0.9 and down to 0.1, then is
        // forced to 0 and the popup hidden; a fadeTime of 0 goes straight there.
        for (float t = 0; t < fadeTime; t += Time.deltaTime)
        {
            c.a = 1 - t / fadeTime;
            mat.color = c;
            yield return null;
        }
        c.a = 0;
        mat.color = c;
        outOfBulletsPopup.SetActive(false);
    }

    public void showLevelFailPanel()
    {
        levelFailPanel.SetActive(true);
        Constant.isGamePaused = true;
    }

    public void updateBulletStatus()
    {
        // The gun is taken as the Hero-tagged object's child at index 1.
        GameObject gun = GameObject.FindGameObjectWithTag("Hero").transform.GetChild(1).gameObject;
        switch (gun.GetComponent<PlayerControlScript>().gunType)
        {
            // Constant.Guns.Gernade matches no case, so for it only the HUD count below is
            // cleared.
            case Constant.Guns.KnifeGun:
                gun.GetComponent<KnifeGun>().shotCounter = 0;
                break;
            case Constant.Guns.Pistol:
                gun.GetComponent<Pistol>().counterBullet = 0;
                break;
            case Constant.Guns.BubbleGun:
                gun.GetComponent<BaloonGun>().counterBullet = 0;
                break;
            case Constant.Guns.ShotGun:
                gun.GetComponent<GrenadeGun>().counterBullet = 0;
                break;
        }
        counterBullet = 0;
        Constant.isBulletsRefilled = true;
        refillPanel.SetActive(false);
        updateHudText();
    }
}
