/*
 * Shows the saved coin and gold counts from PreferenceManager as plain numbers in the two texts.
 */
using UnityEngine;

public class TopBarScript : MonoBehaviour
{
    public TextMesh txtCash;
    public TextMesh txtGold;

    public void setGameData()
    {
        txtCash.text = PreferenceManager.GetGameCoins() + string.Empty;
        txtGold.text = PreferenceManager.GetGameGold() + string.Empty;
    }
}
