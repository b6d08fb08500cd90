/*
 * Raises the AdEvent call matching adEnum 0.15 seconds after this object is enabled. When an
 * active object named MODE_TUTORIAL exists, the event is raised only if none of its direct
 * children is active; without such an object it is raised directly.
 */
using UnityEngine;

public class AdOpenPanel : MonoBehaviour
{
    public AdEnum adEnum;

    void OnEnable()
    {
        // Invoke finds showGG by name, so renaming the method silently stops the call; each enable
        // schedules one more call.
        Invoke("showGG", 0.15f);
    }

    void showGG()
    {
        // GameObject.Find skips inactive objects, so an inactive MODE_TUTORIAL falls through to
        // the else branch.
        if (GameObject.Find("MODE_TUTORIAL"))
        {
            GameObject GO = GameObject.Find("MODE_TUTORIAL");
            bool check = false;
            // Checks only the direct children's own active flags and stops at the first active
            // one.
            for (int i = 0; i < GO.transform.childCount; i++)
            {
                if (GO.transform.GetChild(i).gameObject.activeSelf)
                {
                    check = true;
                    break;
                }
            }

            if (!check)
            {
                // GameEnd matches no branch here or in the else chain, so it raises no event.
                if (adEnum == AdEnum.MissionPanel)
                {
                    AdEvent.MissionEvent();
                }
                else if (adEnum == AdEnum.LevelUpPanel)
                {
                    AdEvent.LevelOpenEvent();
                }
                else if (adEnum == AdEnum.EquipPanel)
                {
                    AdEvent.EquipOpenEvent();
                }
                else if (adEnum == AdEnum.ShopPanel)
                {
                    AdEvent.ShopOpenEvent();
                }
                else if (adEnum == AdEnum.SettingPanel)
                {
                    AdEvent.SettingOpenEven();
                }
                else if (adEnum == AdEnum.Pause)
                {
                    AdEvent.PauesEvent();
                }
            }
        }
        else
        {
            if (adEnum == AdEnum.MissionPanel)
            {
                AdEvent.MissionEvent();
            }
            else if (adEnum == AdEnum.LevelUpPanel)
            {
                AdEvent.LevelOpenEvent();
            }
            else if (adEnum == AdEnum.EquipPanel)
            {
                AdEvent.EquipOpenEvent();
            }
            else if (adEnum == AdEnum.ShopPanel)
            {
                AdEvent.ShopOpenEvent();
            }
            else if (adEnum == AdEnum.SettingPanel)
            {
                AdEvent.SettingOpenEven();
            }
            else if (adEnum == AdEnum.Pause)
            {
                AdEvent.PauesEvent();
            }
        }
    }
}
