using UnityEngine;


/// <summary>
/// used to store the players health and damage.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
    public int health;
    public int damage;

    /// <summary>
    /// These values are set on Start and override whatever the Inspector holds.
    /// </summary>
    void Start()
    {
        health = 100;
        damage = 10;
    }

    void OnTriggerEnter()
    {


    }

    void Update()
    {


    }
}
