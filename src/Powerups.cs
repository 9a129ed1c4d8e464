using UnityEngine;

/// <summary>
/// On "Player": the ability buttons spend owned abilities and the run remembers which kinds were
/// used.
/// </summary>
public class Powerups : MonoBehaviour
{
    private PlayerDataController pData;
    private int startJumpCount;
    private bool usedAbilities;
    private bool usedSpecialAbilities;

    void Start()
    {
        pData = GetComponent<PlayerController>().GetPData();
        startJumpCount = pData.UpdatePowerups("Jump", 0);
    }

    /// <summary>
    /// Spends one of the named ability; nothing happens when none is owned.
    /// </summary>
    public void UseAbility(string ability)
    {
        if (pData.UpdatePowerups(ability, 0) <= 0)
        {
            return;
        }

        pData.UpdatePowerups(ability, -1);
        pData.UpdateStats("Powerups", 1);
        usedAbilities = true;

        if (ability == "Missile" || ability == "Slow" || ability == "Megajump")
        {
            usedSpecialAbilities = true;
        }
    }

    public int GetStartJumpCount()
    {
        return startJumpCount;
    }

    public bool UsedAbilities()
    {
        return usedAbilities;
    }

    public bool UsedSpecialAbilities()
    {
        return usedSpecialAbilities;
    }
}
