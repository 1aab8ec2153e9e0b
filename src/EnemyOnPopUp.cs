/*
 * Shows the enemy faction preview in a popup, re-skinning the Spine UI graphic from UIManager's
 * current index each time it is enabled. SetSkinSelect maps indices 0 to 3 to faction names and
 * reinitialises the graphic so the new skin appears.
 */
using UnityEngine;
using Spine.Unity;

public class EnemyOnPopUp : MonoBehaviour
{
    public static EnemyOnPopUp current;

    private SkeletonGraphic enemypopup;

    void Awake()
    {
        current = this;

        enemypopup = GetComponent<SkeletonGraphic>();
    }

    void OnEnable()
    {
        SetSkinSelect(UIManager.current.countIndexEnemy);
    }

    public void SetSkinSelect(int skin)
    {
        string Skin = string.Empty;
        switch (skin)
        {
            case 0:
                Skin = "Yellow Scarves";
                break;
            case 1:
                Skin = "Wei";
                break;
            case 2:
                Skin = "Wu";
                break;
            case 3:
                Skin = "Shu";
                break;
        }

        enemypopup.initialSkinName = "Enemy_Costume_" + Skin;
        enemypopup.Initialize(true);
    }
}
