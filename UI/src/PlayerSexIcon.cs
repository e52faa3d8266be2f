/*
 * Shows one of two icon images for a player's sex. The Sex setter stores the value and switches
 * the images to match.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSexIcon : MonoBehaviour
{
    [SerializeField] private Image male, female;
    
    /// <summary>
    /// Writing this field directly leaves the images unchanged, because only the setter updates
    /// them.
    /// </summary>
    [HideInInspector, SerializeField] private Sex sex;
    public Sex Sex
    {
        get
        {
            return sex;
        }
        set
        {
            sex = value;

            switch (sex)
            {
                case Sex.Female:
                    {
                        male.enabled = false;
                        female.enabled = true;
                    }
                    break;

                case Sex.Male:
                    {
                        male.enabled = true;
                        female.enabled = false;
                    }
                    break;

                // Any value other than Male or Female hides both icons.
                default:
                    {
                        male.enabled = false;
                        female.enabled = false;
                    }
                    break;
            }
        }
    }
}
