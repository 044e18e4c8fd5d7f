// Replacement for the first-person player asset: only the player's health. Each hit shows the health
// on the level's HUD, and at 0 the level is lost.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100;

    public void ApplyDamage(float damage, Transform attacker, bool isMeleeDamage)
    {
        if (hitPoints <= 0)
        {
            return;
        }
        hitPoints = System.Math.Max(hitPoints - damage, 0);
        GameManager.instance.HealthSlider.value = hitPoints;
        GameManager.instance.HealthPercent.text = hitPoints + "%";
        if (hitPoints <= 0)
        {
            GameManager.looseflag = true;
        }
    }
}
