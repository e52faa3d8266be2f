/*
 * Shows one prop hit effect by loading the named sprite from the skill-icon atlas.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropsHitEffectItem : MonoBehaviour
{
    [SerializeField]
    private Image icon = null;

    public void SetIcon(string iconName)
    {
        icon.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/SkillIcon", iconName);
    }
}
