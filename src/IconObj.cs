/*
 * Drives a single reel cell, showing one of eleven sprites chosen by IconId and toggling the
 * Wild_Ani and Win_Ray overlays plus the Animation on the Icon child. Awake resolves these
 * children, hides both overlays and picks a random sprite, so every other method relies on Awake
 * having run first.
 */
using UnityEngine;

public class IconObj : MonoBehaviour
{
    private UISprite Icons;                                                         // 实体Icon
    private GameObject Wild_Ani;                                                    // wildImage
    private GameObject Win_Ray;                                                     // 线线
    private Animation IconAni;
    public byte IconId = 0;
    /// <summary>
    /// IconId indexes this table, so valid ids run from 0 to 10.
    /// </summary>
    static private string[] IconName = { "UI_Icon_J", "UI_Icon_Q", "UI_Icon_K", "UI_Icon_A", 
                                      "UI_Icon_San", "UI_Icon_YS","UI_Icon_XH","UI_Icon_BG", 
                                      "UI_Icon_Bonus","UI_Icon_LH","UI_Icon_TZ"  };

    void Awake()
    {
        Icons = transform.FindChild("Icon").GetComponent<UISprite>();
        IconAni = transform.FindChild("Icon").GetComponent< Animation>();
        
        Wild_Ani = transform.FindChild("Wild_Ani").gameObject;
        Win_Ray = transform.FindChild("Win_Ray").gameObject;
        Wild_Ani.SetActive(false);
        Win_Ray.SetActive(false);
        SetIcon();
    }

    public void SetIcon(byte iconid)
    {
        IconId = iconid;
        Icons.spriteName = IconName[iconid];
        if (iconid > 10)
        {
            Debug.LogError(iconid);
        }
    }

    public void SetIcon()
    {
        // Random.Range with int bounds excludes the upper bound, giving 0 to 10, which matches the
        // 11 entries of IconName.
        IconId = (byte)UnityEngine.Random.Range(0, 11);
        Icons.spriteName = IconName[IconId];
	}

    public void init()
    {
        Wild_Ani.SetActive(false);
        Win_Ray.SetActive(false);

        if (IconAni.isPlaying)
        {
            IconAni.Stop();
        }
    }

    public void PlayAni()
    {
        Win_Ray.SetActive(true);
        IconAni.Play();
    }

    /// <summary>
    /// Swaps the cell to the given code and shows Wild_Ani instead of Win_Ray; init hides both
    /// again.
    /// </summary>
    public void PlayAni(byte code)
    {
        Win_Ray.SetActive(false);
        Wild_Ani.SetActive(true);
        SetIcon(code);
    }
}
