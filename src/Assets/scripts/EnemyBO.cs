using UnityEngine;

/// <summary>
/// EnemyBO.cs will call when Enemy object is created.
/// </summary>
/// <remarks>
/// EnemyBO.cs class contains property and behavior/fucntion
/// related enemy Object.
/// </remarks>

public class EnemyBO : MonoBehaviour
{
    /// <summary>
    /// A plain holder. Setters store values as given, with no range check or comparison against max
    /// health.
    /// </summary>
    public LayerMask enemyLayer ;
    private string enemyType;
    private int enemyMaxHealth;
    private int enemyCurrentHealth;
    private int enemyDeltaHealth;
    private int enemyUnlockLevel;
    /// <summary>
    /// Not linked to the enemyType string. This class keeps the two in sync nowhere.
    /// </summary>
    public Constant.EnemyType type;

	void OnEnable () {

    }


    //setter and getter functions, used to set and get the varibales value.
    public int getEnemyCurrentHealth() { return enemyCurrentHealth; }
    public void setEnemyCurrentHealth(int currHealth) { enemyCurrentHealth = currHealth; }

    public string getEnemyType(){ return enemyType; }
    public void setEnemyType(string eType){ enemyType = eType;}

    public int getEnemyMaxHealth() { return enemyMaxHealth; }
    public void setEnemyMaxHealth(int maxHealth) { enemyMaxHealth = maxHealth; }
}
