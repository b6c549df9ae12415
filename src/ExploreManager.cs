/*
 * Keeps the first ExploreManager as instance, destroying any later one's object, and exposes the
 * game speed and the battle controller.
 */
using UnityEngine;

public class ExploreManager : MonoBehaviour
{
    public static ExploreManager instance = null;
    public float gameSpeed = 1;
    public BattleCtrl battleCtrl;

    void Awake()
    {
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }
    }
}
